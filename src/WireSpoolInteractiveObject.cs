/*
 * Pulls wire from the spool in a short fade-out cutscene: the large spool is swapped for the small
 * one, and the large wire pile appears with its DP. After a tutorial screen is dismissed with the
 * activate key, trigger is enabled and this object is removed. SaveManager_Load reproduces that
 * end state directly.
 */
using UnityEngine;
using System.Collections;

public class WireSpoolInteractiveObject : InteractiveObject {
	
	public GameObject trigger;
	public AnimationClip clip;
	public GameObject wirePileLarge;
	public GameObject wirePileSmall;
	
	public GameObject wirePileDP;
	
	public GameObject wireSpoolLarge;
	public GameObject wireSpoolSmall;
	
	public VentComputerWires partnerObj;
	
	public override IEnumerator Interact () {
		// The used item is consumed only when no partnerObj is assigned.
		if (!partnerObj) {
			Inventory.Remove(matchingUID);
		}
		string animName = "TurnCW90";
		if (!Samus.facingLeft) { animName = "TurnCCW90"; }
		Samus.instance.anim.Play(animName);
		while (Samus.instance.anim.IsPlaying(animName)) { yield return null; }
		Samus.instance.charTransform.eulerAngles = new Vector3(0f, 0f, 0f);
		AudioWrapper.PostEvent("Player_Crouch", Samus.instance.gameObject);
		Samus.instance.anim.Play("PickUpCrouchMed");
		FadeInOut.instance.fadeAudio = false;
		FadeInOut.instance.FadeOut(1f);
		// Registered while the screen is still fading out, before any of the object swaps below.
		SaveManager.AddGameObjectToSaveList(gameObject);
		yield return new WaitForSeconds(0.5f);
		AudioWrapper.PostEvent("E2_3_RemoveWireFromSpool", Samus.instance.gameObject);
		yield return new WaitForSeconds(0.5f);
		wirePileLarge.SetActive(true);
		wirePileDP.SetActive(true);
		Destroy(wireSpoolLarge);
		wireSpoolSmall.SetActive(true);
    	Samus.instance.anim.Play("Idle");
    	if (!Samus.facingLeft) {
			Samus.instance.charTransform.eulerAngles = new Vector3(0f, 90f, 0f);
		} else {
			Samus.instance.charTransform.eulerAngles = new Vector3(0f, -90f, 0f);
		}
		yield return new WaitForSeconds(2f);
		FadeInOut.instance.FadeIn(1f);
		yield return new WaitForSeconds(1f);
		FadeInOut.instance.fadeAudio = true;
		
		FullScreenTutorials.instance.Show(Strings.localInventoryObjects, Strings.localInventoryObjectsText);
		// Polls every frame until the activate key is held; nothing here closes the tutorial.
		while (!Inputs.GetKey(Inputs.keyActivate)) {
			yield return null;
		}
		
		trigger.SetActive(true);
		Destroy(gameObject);
	}
	
	public override void SaveManager_Load () {
		Destroy(wireSpoolLarge);
		wireSpoolSmall.SetActive(true);
		wirePileLarge.SetActive(true);
		wirePileDP.SetActive(true);
		trigger.SetActive(true);
		Destroy(gameObject);
	}
	
}
