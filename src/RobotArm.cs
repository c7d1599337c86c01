/*
 * A PickupObject whose Used only says the arm is still attached. Its PickUp waits for the
 * PickUpRobotArm clip, adds an item named after the GameObject, destroys the object and saves.
 */
using UnityEngine;
using System.Collections;

public class RobotArm: PickupObject
{
	public RobotArmInteractiveObject io;

	void Used()
	{
		OnScreenMessages.ShowText( Strings.itsStillAttached );
	}

	public override IEnumerator	PickUp()
	{
		while (Samus.instance.anim.IsPlaying("PickUpRobotArm"))
			yield return null;
			
        Inventory.inventory.Add(new Item(name, description, uid, inventoryImage));
		OnScreenMessages.ShowText(pickupText);
		Destroy(gameObject);

		SaveManager.Save();
		
		Samus.state = Samus.State.Idle;
		Samus.instance.anim.CrossFade("Idle");
	}

	void GenericSaveManager_Load()
	{
		// Re-adding is skipped when HasUsedRobotArm is recorded.
		if (!SaveManager.LoadHasUsedItem("HasUsedRobotArm"))
		{
            Inventory.inventory.Add(new Item(name, description, uid, inventoryImage));
		}
		Destroy(gameObject);
	}
	
}
