/*
 * Turns the selected item into Gold Wire with a hammering animation. The player turns toward the
 * bench, the hammer moves into the hand and back, the used item is swapped for Gold Wire, the
 * player turns back, and the game saves. SaveManager_Load gives the wire again unless the save
 * records it as already used.
 */
using UnityEngine;
using System.Collections;

public class WorkBench : InteractiveObject {

	public Texture2D wireImage;
	public AnimationClip hammerGoldCoin;
	
	public Transform hand;
	public Transform hammer;
	public Transform hammerPoint;
	
	public bool cheat;
	
	public void Start () {
		if (cheat) {
			Debug.LogWarning("Cheat called from work bench");
			Inventory.inventory.Add(new Item("Gold Wire", Strings.GoldWire, "GoldWire", wireImage));
		}
	}
	
	public override IEnumerator Interact () {
		SaveManager.AddGameObjectToSaveList(gameObject);
		Samus.instance.anim.AddClip(hammerGoldCoin, "HammerGoldCoin");
		// Facing left, the player turns clockwise to yaw 0 and later comes back counter-clockwise
		// to -90; facing right mirrors this, ending at 90.
		if (Samus.facingLeft) {
			Samus.instance.anim.Play("TurnCW90");
			while (Samus.instance.anim.IsPlaying("TurnCW90")) { yield return null; }
		}
		else {
			Samus.instance.anim.Play("TurnCCW90");
			while (Samus.instance.anim.IsPlaying("TurnCCW90")) { yield return null; }
		}
		Samus.instance.charTransform.eulerAngles = new Vector3(0f, 0f, 0f);
		Samus.instance.anim.Play("HammerGoldCoin");
		AudioWrapper.PostEvent("E2_3_PoundGoldWire", gameObject);
		// The hammer is parented to the hand at 10% of the clip and returned to hammerPoint at
		// 80%, with its local offset and rotation zeroed each time.
		while (Samus.instance.anim["HammerGoldCoin"].normalizedTime < 0.1f) {
			yield return null;
		}
		hammer.parent = hand;
		hammer.localEulerAngles = Vector3.zero;
		hammer.localPosition = Vector3.zero;
		while (Samus.instance.anim["HammerGoldCoin"].normalizedTime < 0.8f) {
			yield return null;
		}
		hammer.parent = hammerPoint;
		hammer.localEulerAngles = Vector3.zero;
		hammer.localPosition = Vector3.zero;
		while (Samus.instance.anim.IsPlaying("HammerGoldCoin")) {
			yield return null;
		}
		Inventory.Remove(matchingUID);
		Inventory.inventory.Add(new Item("Gold Wire", Strings.GoldWire, "GoldWire", wireImage));
		if (Samus.facingLeft) {
			Samus.instance.anim.Play("TurnCCW90");
			while (Samus.instance.anim.IsPlaying("TurnCCW90")) { yield return null; }
			Samus.instance.charTransform.eulerAngles = new Vector3(0f, -90f, 0f);
			Samus.instance.anim.Play("Idle");
		}
		else {
			Samus.instance.anim.Play("TurnCW90");
			while (Samus.instance.anim.IsPlaying("TurnCW90")) { yield return null; }
			Samus.instance.charTransform.eulerAngles = new Vector3(0f, 90f, 0f);
			Samus.instance.anim.Play("Idle");
		}
		Samus.instance.anim.RemoveClip("HammerGoldCoin");
		OnScreenMessages.ShowText(Strings.poundedIntoWire);
		
		SaveManager.Save();
	}
	
	public override void SaveManager_Load () {
		// Without this check, a wire already spent would reappear on every load.
		if (!SaveManager.LoadHasUsedItem("HasUsedGoldWire")) {
			Inventory.inventory.Add(new Item("Gold Wire", Strings.GoldWire, "GoldWire", wireImage));
		}
	}

}
