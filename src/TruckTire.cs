/*
 * Handles a two-phase interaction on the truck: the tire iron takes the tire off, then loose spool
 * wire is attached twice. Interact picks the phase from tireOff. Once the tire is off, matchingUID
 * becomes LooseSpoolWire, so later uses expect the wire. Each step registers a save arg (TireOff,
 * First or Second), which LoadCoroutine replays to rebuild the scene; the second strand also sets
 * oldMan.wired.
 */
using UnityEngine;
using System.Collections;

public class TruckTire : InteractiveObject {

	public bool tireOff;
	
	public Transform tire;
	public Transform tireMovePoint;
	
	public GameObject wireL;
	public GameObject wireR;
	public GameObject wireC;
	
	public GameObject pileLarge;
	public GameObject pileSmall;
	
	public GameObject wirePileDP;
	
	public TruckOldMan oldMan;
	
	public AnimationClip samusRemoveTireAnim;
	
	public Transform hand;
	
	public Transform spoolCamPoint;
	
	public GameObject localPileTrigger;
	
	/// <summary>
	/// Only a matching item on an unactivated object goes ahead. Otherwise a UselessItemText
	/// component may supply its own failure text, falling back to thatDoesntWork.
	/// </summary>
	public override void AttemptUseWithObject () {
		if (Inventory.selectedItem.uid == matchingUID && !activated) {
			if (!tireOff) {
				StartCoroutine(Samus.instance.WalkToTargetAndCallBack(transform.position, -0.5f, false, this, "Interact"));
			}
			else {
				// The manual camera speed and the spool camera are undone by RemoveManualSpeed and
				// CameraTriggerExited at the end of the wire branch of Interact.
				PlayerCameraController.instance.SetSpeed(10f);
    			Samus.instance.CameraTriggerEntered(spoolCamPoint.position, true, false, false);
    			if (walkToPoint.position.x > Samus.instance.myTransform.position.x) {
					Samus.instance.SetOrientationToRight();
				}
				else {
					Samus.instance.SetOrientationToLeft();
				}
				StartCoroutine(Samus.instance.WalkToTargetAndCallBack(walkToPoint.position, -0.1f, false, this, "Interact"));
			}
		} else if (gameObject.GetComponent<UselessItemText>()) {
			UselessItemText uiobj = gameObject.GetComponent<UselessItemText>();
			if (!uiobj.AtteptToDisplayFailureString()) {
				OnScreenMessages.ShowText(Strings.thatDoesntWork);
			}
		} else {
			OnScreenMessages.ShowText(Strings.thatDoesntWork);
		}
	}
	
	public override IEnumerator Interact () {
		yield return null;
		if (!tireOff) {
			tireOff = true;
			Samus.instance.anim.AddClip(samusRemoveTireAnim, "tireAnim");
			Samus.instance.anim.Play("tireAnim");
			AudioWrapper.PostEvent("E2_3_TireRemoval", gameObject);
			// Tire timing follows the player's clip. At 30% the object is saved as TireOff and the
			// tire is attached to the hand; at 75% the tire is dropped at tireMovePoint.
			while (Samus.instance.anim["tireAnim"].normalizedTime < 0.3f) { yield return null; }
			SaveManager.AddGameObjectToSaveList(gameObject, "TireOff");
			tire.parent = hand;
			tire.gameObject.layer = 8;
			tire.localPosition = new Vector3(-0.2f, 0.3f, 0f);
			while (Samus.instance.anim["tireAnim"].normalizedTime < 0.75f) { yield return null; }
			tire.parent = null;
			tire.position = tireMovePoint.position;
			tire.rotation = tireMovePoint.rotation;
			while (Samus.instance.anim.IsPlaying("tireAnim")) { yield return null; }
			Samus.instance.anim.RemoveClip("tireAnim");
			Samus.instance.anim.Play("Idle");
			Inventory.Remove("TireIron");
			matchingUID = "LooseSpoolWire";
		}
		else {
			string animName = "TurnCW90";
			if (!Samus.facingLeft) { animName = "TurnCCW90"; }
			Samus.instance.anim.Play(animName);
			while (Samus.instance.anim.IsPlaying(animName)) { yield return null; }
			Samus.instance.charTransform.eulerAngles = new Vector3(0f, 0f, 0f);
			AudioWrapper.PostEvent("Player_Crouch", Samus.instance.gameObject);
			Samus.instance.anim.Play("PickUpCrouchMed");
			FadeInOut.instance.fadeAudio = false;
			FadeInOut.instance.FadeOut(1f);
			yield return new WaitForSeconds(0.5f);
			AudioWrapper.PostEvent("E2_3_AttachWireToTruck", Samus.instance.gameObject);
			yield return new WaitForSeconds(0.5f);
			// wireR is active only after the first strand goes on. Here it marks the second
			// strand, which wires the truck and ends the loose-wire pickup.
			if (wireR.activeInHierarchy) {
				SaveManager.AddGameObjectToSaveList(gameObject, "Second");
				wireL.SetActive(false);
				wireC.SetActive(true);
				oldMan.wired = true;
				// TriggerExited is sent before the pile trigger is destroyed, so the trigger can
				// take the loose wire back out of the inventory.
				localPileTrigger.SendMessage("TriggerExited");
				Destroy(localPileTrigger);
			}
			else {
				SaveManager.AddGameObjectToSaveList(gameObject, "First");
				wireR.SetActive(true);
			}
			// After Destroy, pileLarge compares as null. The first strand therefore shrinks the
			// pile, and the second removes what is left along with wirePileDP.
			if (pileLarge) {
				Destroy(pileLarge);
				pileSmall.SetActive(true);
			}
			else {
				Destroy(pileSmall);
				Destroy(wirePileDP);
			}
			Samus.instance.SetOrientationToRight();
	    	Samus.instance.anim.Play("Idle");
	    	if (!Samus.facingLeft) {
				Samus.instance.charTransform.eulerAngles = new Vector3(0f, 90f, 0f);
			} else {
				Samus.instance.charTransform.eulerAngles = new Vector3(0f, -90f, 0f);
			}
			PlayerCameraController.instance.RemoveManualSpeed();
    		Samus.instance.CameraTriggerExited();
			yield return new WaitForSeconds(2f);
			FadeInOut.instance.FadeIn(1f);
			Samus.state = Samus.State.Idle;
    		Samus.instance.anim.CrossFade("Idle");
    		collider.enabled = false;
    		yield return new WaitForSeconds(1f);
    		FadeInOut.instance.fadeAudio = true;
			// Destroy is deferred to the end of the frame, so the closing lines after this branch
			// still run.
			if (destroy) {
	    		yield return null;
	    		Destroy(gameObject);
	    	}
		}
		Samus.instance.anim.CrossFade("Idle");
    	Samus.instance.transferToNIS = false;
    	Samus.state = Samus.State.Idle;
    	
	}
	
	/// <summary>
	/// The object is unparented and activated first because StartCoroutine needs an active
	/// GameObject.
	/// </summary>
	public override void SaveManager_Load (string arg) {
		transform.parent = null;
		gameObject.SetActive(true);
		StartCoroutine(LoadCoroutine(arg));
	}
	
	/// <summary>
	/// Every arg restores the tire-off state. First waits a frame, shows one strand and shrinks the
	/// pile. Any arg other than First or TireOff, Second included, waits two frames and shows the
	/// finished wiring. TireOff leaves the object usable for attaching wire.
	/// </summary>
	IEnumerator LoadCoroutine (string arg) {
		tire.parent = null;
		tire.position = tireMovePoint.position;
		tire.rotation = tireMovePoint.rotation;
		matchingUID = "LooseSpoolWire";
		tireOff = true;
		if (arg == "Second") {
			Destroy(localPileTrigger);
		}
		if (arg == "First") {
			yield return null;
			wireR.SetActive(true);
			Destroy(pileLarge);
			pileSmall.SetActive(true);
			Destroy(gameObject);
		} else if (arg != "TireOff") {
			yield return null;
			yield return null;
			wireL.SetActive(false);
			wireC.SetActive(true);
			oldMan.wired = true;
			Destroy(localPileTrigger);
			Destroy(pileSmall);
			Destroy(wirePileDP);
			Destroy(gameObject);
		}
		
	}

}
