using UnityEngine;
using Xunit;

/// <summary>
/// Items picked up, chosen and used on the objects that take them, and kept used across a load.
/// </summary>
public class InventoryTests : GameTest
{
	static PickupObject Pickup(string name, string description, string uid, Vector3 position)
	{
		PickupObject pickup = new GameObject(name).AddComponent<PickupObject>();
		pickup.transform.position = position;
		pickup.myName = name;
		pickup.description = description;
		pickup.uid = uid;
		pickup.pickupText = string.Empty;
		pickup.wwiseEventName = string.Empty;
		pickup.stuffToDeleteOnPickup = new GameObject[0];
		return pickup;
	}

	// A pick-up used goes into the inventory; chosen and used on the table that takes
	// it, it is gone and the table answers; after a save and a load it does not come back, while
	// an item picked up and not used does.
	[Fact]
	public void AnItemPickedUpAndUsedIsGoneAndStaysUsedAfterALoad()
	{
		GameObject meat = null;
		InLevel(level =>
		{
			Pickup("Pan", "panWithBlood", "PanWithHead", new Vector3(1f, 0f, 0f));
			Pickup("Flowers", "lvl2KitchenVaseFlowers", "Flowers", new Vector3(2f, 0f, 0f));
			meat = new GameObject("PlacedMeat");
			meat.SetActive(false);
			TableMeatPlacement table = new GameObject("Table").AddComponent<TableMeatPlacement>();
			table.transform.position = new Vector3(3f, 0f, 0f);
			table.matchingUID = "PanWithHead";
			table.placedMeat = meat;
		});
		NewGame(1);
		foreach (PickupObject pickup in Object.FindObjectsOfType<PickupObject>())
		{
			pickup.SendMessage("Used");
			RunUntil(() => Samus.state == Samus.State.Idle && pickup == null, 20f);
		}
		Assert.Equal(new[] { "PanWithHead", "Flowers" }, Inventory.inventory.ConvertAll(item => item.uid).ToArray());

		Inventory.selectedItem = Inventory.inventory[0];
		Object.FindObjectsOfType<TableMeatPlacement>()[0].SendMessage("AttemptUseWithObject");
		RunUntil(() => meat.activeInHierarchy && Samus.state == Samus.State.Idle, 20f);
		Assert.Equal(new[] { "Flowers" }, Inventory.inventory.ConvertAll(item => item.uid).ToArray());

		SaveManager.Save();
		TableMeatPlacement.meatPlaced = false;
		LoadSave();
		Assert.Equal(new[] { "Flowers" }, Inventory.inventory.ConvertAll(item => item.uid).ToArray());
		Assert.True(TableMeatPlacement.meatPlaced && meat.activeInHierarchy);
		Assert.Empty(Object.FindObjectsOfType<PickupObject>());
		Assert.Empty(Host.exceptions);
	}

	// An item that the chosen object does not take stays in the inventory, and the object says so.
	[Fact]
	public void AnItemTheObjectDoesNotTakeStaysAndTheObjectSaysSo()
	{
		InLevel(level =>
		{
			TableMeatPlacement table = new GameObject("Table").AddComponent<TableMeatPlacement>();
			table.matchingUID = "PanWithHead";
			table.placedMeat = new GameObject("PlacedMeat");
		});
		NewGame(1);
		Inventory.inventory.Add(new Item("Flowers", "Flowers", "Flowers", null));
		Inventory.selectedItem = Inventory.inventory[0];
		Object.FindObjectsOfType<TableMeatPlacement>()[0].SendMessage("AttemptUseWithObject");
		Host.Run(0.5f);
		Assert.Single(Inventory.inventory);
		Assert.Contains(Strings.thatDoesntWork, Host.guiText);
	}
}
