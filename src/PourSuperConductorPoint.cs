using UnityEngine;
using System.Collections;

/// <summary>
/// Where the superconductive fluid is poured on the dropped mainboard, which the player then takes
/// for the mainframe. It takes the fluid only once the scavenger's log has told of the board
/// (LabPDA calls SetEnable).
/// </summary>
public class PourSuperConductorPoint : InteractiveObject {

	public static PourSuperConductorPoint instance;

	// The coated board, as PickupObject describes an item.
	public string myName;
	public string description;
	public string uid;
	public Texture2D inventoryImage;

	bool canPour;

	void Start () {
		instance = this;
	}

	public void SetEnable () {
		canPour = true;
	}

	public override void AttemptUseWithObject () {
		if (canPour) {
			base.AttemptUseWithObject();
		} else {
			OnScreenMessages.ShowText(Strings.thatDoesntWork);
		}
	}

	/// <summary>
	/// Holds the crouch halfway for two seconds while the fluid pours, as the mushroom reactants do.
	/// </summary>
	public override IEnumerator Interact () {
		SaveManager.AddGameObjectToSaveList(gameObject);
		AudioWrapper.PostEvent("Player_Crouch", Samus.instance.gameObject);
		Samus.instance.anim.CrossFade("PickUpCrouchMed");
		while (Samus.instance.anim["PickUpCrouchMed"].normalizedTime < 0.5f) {
			yield return null;
		}
		Samus.instance.anim["PickUpCrouchMed"].speed = 0f;
		AudioWrapper.PostEvent("E2_4_PourSuperconductiveFluid", gameObject);
		yield return new WaitForSeconds(2f);
		Samus.instance.anim["PickUpCrouchMed"].speed = 1f;
		Inventory.Remove(matchingUID);
		Inventory.inventory.Add(new Item(myName, description, uid, inventoryImage));
		AudioWrapper.PostEvent("Player_Crouch", Samus.instance.gameObject);
		while (Samus.instance.anim.IsPlaying("PickUpCrouchMed")) {
			yield return null;
		}
	}

	/// <summary>
	/// The board is given back on load only if it has not yet been used.
	/// </summary>
	public override void SaveManager_Load () {
		if (!SaveManager.LoadHasUsedItem("HasUsed" + uid)) {
			Inventory.inventory.Add(new Item(myName, description, uid, inventoryImage));
		}
		Destroy(gameObject);
	}
}
