/*
 * Lets Samus take a power cell from the security generator. She walks over and holds a pick-up
 * pose while the generator and droid face glows drop to 0, the cell is added to the inventory and
 * a message shows. She then turns back, control returns to her and the game saves. On load the
 * glows are dimmed again and the cell is re-added only if it has not been used, then the object is
 * removed.
 */
using UnityEngine;
using System.Collections;

public class SecurityGenerator : SavableObject {
	
	public Material droidMat;
	public Material generatorMat;
	public Texture2D inventoryImage;
	public bool cheat;
	
	void Start(){
		// Both glows start at half strength until the cell is taken.
		generatorMat.SetFloat("_Modulator", 0.5f);
		droidMat.SetFloat("_FaceGlowModulator", 0.5f);
		if (cheat){
			Debug.LogWarning("Cheat called from security generator");
			Inventory.inventory.Add(new Item(Strings.securityPowerCell, Strings.securityPowerCell, "SecurityPowerCell", inventoryImage));
		}
	}
	
	void Used(){
		StartCoroutine(Samus.instance.WalkToTargetAndCallBack(transform.position, 0.05f, true, this, "ArivedAtPowerGen", null, null, false));
	}
	
	public IEnumerator ArivedAtPowerGen(){
		Samus.instance.anim["PickUp"].speed = 1f;
		string animName = "TurnCW90";
		if (!Samus.facingLeft){
			animName = "TurnCCW90";
		}
		Samus.instance.anim.Play(animName);
		while (Samus.instance.anim.IsPlaying(animName)){
			yield return null;
		}
		Samus.instance.charTransform.eulerAngles = new Vector3(0f, 0f, 0f);
		Samus.instance.anim.Play("PickUp");
		while (Samus.instance.anim["PickUp"].normalizedTime<0.45f){
			yield return null;
		}
		Samus.instance.anim["PickUp"].speed = 0f;
		yield return new WaitForSeconds(0.5f);
		SaveManager.AddGameObjectToSaveList(this.gameObject);
		AudioWrapper.PostEvent("E2_3_SecurityGeneratorOff", this.gameObject);
		generatorMat.SetFloat("_Modulator", 0f);
		droidMat.SetFloat("_FaceGlowModulator", 0f);
		Inventory.inventory.Add(new Item(Strings.securityPowerCell, Strings.securityPowerCell, "SecurityPowerCell", inventoryImage));
		OnScreenMessages.ShowText(Strings.pickupPowerfulPowerCell);
		yield return new WaitForSeconds(0.5f);
		Samus.instance.anim["PickUp"].speed = 1f;
		while (Samus.instance.anim.IsPlaying("PickUp")){
			yield return null;
		}
		// The turn back is counterclockwise when facing left and clockwise otherwise, the reverse
		// of the first turn.
		animName = "TurnCCW90";
		if (!Samus.facingLeft){
			animName = "TurnCW90";
		}
		Samus.instance.anim.Play(animName);
		while (Samus.instance.anim.IsPlaying(animName)){
			yield return null;
		}
		if (Samus.facingLeft){
			Samus.instance.charTransform.eulerAngles = new Vector3(0f, -90f, 0f);
		} else {
			Samus.instance.charTransform.eulerAngles = new Vector3(0f, 90f, 0f);
		}
		Samus.instance.anim.Play("Idle");
		// Control is handed back to Samus before the save and the destroy.
		Samus.state = Samus.State.Idle;
		Samus.instance.transferToNIS = false;
		SaveManager.Save();
		Destroy(gameObject);
	}
	
	override public void SaveManager_Load(){
		// Skipping the add when the cell has already been used keeps a spent cell from reappearing
		// after a load.
		if (!SaveManager.LoadHasUsedItem("HasUsedSecurityPowerCell")){
			Inventory.inventory.Add(new Item(Strings.securityPowerCell, Strings.securityPowerCell, "SecurityPowerCell", inventoryImage));
		}
		generatorMat.SetFloat("_Modulator", 0f);
		droidMat.SetFloat("_FaceGlowModulator", 0f);
		Destroy (gameObject);
	}
	
}
