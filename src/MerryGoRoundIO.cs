/*
 * Handles an object with two kinds of use. Using it without an item walks the player over once for
 * a tug animation and after that only shows a message. Using it with the matching item runs
 * Interact: the first such use swaps the large pile for the small one, and the next shows the
 * right and center pieces, sets oldMan.wired and removes the local trigger. The stage reached is
 * saved as "First" or "Second", and SaveManager_Load replays that end state and then destroys this
 * object.
 */
using UnityEngine;
using System.Collections;

public class MerryGoRoundIO : InteractiveObject 
{
	#region Members

	#region Public
	public GameObject leftPiece;
	public GameObject rightPiece;
	public GameObject centerPiece;
	
	public GameObject pileLarge;
	public GameObject pileSmall;
	
	public GameObject wirePileDP;
	
	public AnimationClip tugAnim;
	public TruckOldMan oldMan;
	public Transform spoolCamPoint;
	#endregion
	#region Private
	/// <summary>
	/// Set as soon as the walk for the first tug starts, so later uses show the torque message even
	/// before that tug finishes. Loading also sets it.
	/// </summary>
	private bool hasAttemptedTug;
	#endregion
	#region Local Pile Piece Hooks
	public GameObject localPileTrigger;
	#endregion
	
	#endregion

	#region Interactive Object overrides

	void WiFi()
	{
		OnScreenMessages.ShowText(Strings.iShouldJustTalk);
	}


	void Used()
	{
		if (hasAttemptedTug)
		{
			OnScreenMessages.ShowText(Strings.NeedMoreTorque);
			
			return;
		}
		// AttemptToTug is called by name once the walk reaches the object.
		StartCoroutine(Samus.instance.WalkToTargetAndCallBack(transform.position, -0.4f, false, this,
			"AttemptToTug", null, null, true));
		
		hasAttemptedTug = true;
	}

	void Talk()
	{
		OnScreenMessages.ShowText(Strings.iCantTalkToThat);	
	}


	IEnumerator AttemptToTug()
	{
		string animName = "TurnCW90";
		if (!Samus.facingLeft)
			animName = "TurnCCW90";
		
		Samus.instance.anim.Play(animName);
		
		while (Samus.instance.anim.IsPlaying(animName))
			yield return null;
		
		Samus.instance.charTransform.eulerAngles = new Vector3(0, 0, 0);
		
		AudioWrapper.PostEvent("E2_3_MGRTug", gameObject);
		
		// The tug clip is added for this run only and removed again after the return turn.
		Samus.instance.anim.AddClip(tugAnim, "tugAnim");
		Samus.instance.anim.Play("tugAnim");
		
		while (Samus.instance.anim.IsPlaying("tugAnim"))
			yield return null;
		
		Samus.instance.anim.Play("TurnCW90");
		
		while(Samus.instance.anim.IsPlaying("TurnCW90"))
			yield return null;
		
		// After the clockwise turn the facing is fixed at 90°, whichever way the player started.
		Samus.instance.charTransform.eulerAngles = new Vector3(0, 90, 0);
		
		Samus.instance.anim.Play("Idle");
		Samus.instance.anim.RemoveClip("tugAnim");
		
		OnScreenMessages.ShowText(Strings.itsSeized);
		
		Samus.instance.transferToNIS = false;
		Samus.state = Samus.State.Idle;
	}


	public override void AttemptUseWithObject()
	{
		//So if the matching UID.. 
		if(Inventory.selectedItem.uid == matchingUID && !activated)
		{
			PlayerCameraController.instance.SetSpeed(10);
			Samus.instance.CameraTriggerEntered(spoolCamPoint.position, true, false, false);
			
			// Faces the player toward walkToPoint before the walk starts.
			if(walkToPoint.position.x > Samus.instance.myTransform.position.x)
				Samus.instance.SetOrientationToRight();
			else
				Samus.instance.SetOrientationToLeft();
			
			
			OnScreenMessages.ShowText(onInteractString);
			StartCoroutine(Samus.instance.WalkToTargetAndCallBack(walkToPoint.position, 0.1f, true,this,
				"Interact", null, null, false));
		}
		else
			OnScreenMessages.ShowText(Strings.thatDoesntWork);
	}
	
	public override IEnumerator Interact()
	{		

		string animName = "TurnCW90";
		if (!Samus.facingLeft)
			animName = "TurnCCW90";
		
		Samus.instance.anim.Play(animName);
		
		while (Samus.instance.anim.IsPlaying(animName))
			yield return null;
		
		Samus.instance.charTransform.eulerAngles = new Vector3(0, 0, 0);
		
		Samus.instance.anim.Play("PickUpCrouchMed");
		
		FadeInOut.instance.fadeAudio = false;
		FadeInOut.instance.FadeOut(1);
		
		yield return new WaitForSeconds(0.5f);
		AudioWrapper.PostEvent("E2_3_AttachWireToMGR", Samus.instance.gameObject);		
		yield return new WaitForSeconds(0.5f);
		
		// Unity's implicit check treats a pile destroyed in an earlier use as false, which sends
		// the next use into the else branch.
		if (pileLarge) 
		{
			SaveManager.AddGameObjectToSaveList(gameObject, "First");
			Destroy(pileLarge);
			pileSmall.SetActive(true);
		} else 
		{
			SaveManager.AddGameObjectToSaveList(gameObject, "Second");
			rightPiece.SetActive(true);
			Destroy(pileSmall);
			Destroy(wirePileDP);
		}
		
		// Once rightPiece is active, the left piece is replaced by the center one. Otherwise only
		// the left piece appears.
		if (rightPiece.activeInHierarchy) 
		{
			leftPiece.SetActive(false);
			centerPiece.SetActive(true);
			
			//DP Doesn't wan't you messing around without the reel anymore
			oldMan.wired = true;
			
			//Don't forget to destroy the local trigger
			localPileTrigger.SendMessage("TriggerExited");
			// TriggerExited is sent before the trigger is destroyed, so its exit handling still
			// runs.
			Destroy(localPileTrigger);
		} 
		else
			leftPiece.SetActive(true);
		
		Samus.instance.SetOrientationToLeft();
		Samus.instance.anim.Play("Idle");
		
		if (!Samus.facingLeft)
			Samus.instance.charTransform.eulerAngles = new Vector3(0, 90, 0);
		else
			Samus.instance.charTransform.eulerAngles = new Vector3(0, -90, 0);
		
		PlayerCameraController.instance.RemoveManualSpeed();
		Samus.instance.CameraTriggerExited();
		
		yield return new WaitForSeconds(2);
		FadeInOut.instance.FadeIn(1);
		
		Samus.state = Samus.State.Idle;
		
		Samus.instance.anim.CrossFade("Idle");
		// With the collider off, the object cannot be used again during the remaining wait.
		collider.enabled = false;
		
		yield return new WaitForSeconds(1);
		
		FadeInOut.instance.fadeAudio = true;
		
		if(destroy)
		{
			yield return null;

			Destroy(gameObject);
		}
	}
	#endregion
	
	#region Save Manager Hook
	/// <summary> 
	/// SaveManager_Load - The need to store state "invoke list" hook for Save Manager.</summary>
	public override void SaveManager_Load(string arg)
	{
		// The object is activated first because Unity cannot start a coroutine on an inactive
		// GameObject.
		gameObject.SetActive(true);
		transform.parent = null; 

		StartCoroutine(LoadCoroutine(arg));
	}
	
	IEnumerator LoadCoroutine(string arg)
	{
		hasAttemptedTug = true;
		
		if (arg == "Second")
			Destroy(localPileTrigger);
		
		// Any argument other than "First" takes the second-stage branch. That branch waits two
		// frames, this one waits one, before changing objects.
		if (arg == "First") 
		{
			yield return null;
			Destroy(pileLarge);
			pileSmall.SetActive(true);
			leftPiece.SetActive (true);
			
			Destroy(gameObject);
		} 
		else 
		{
			yield return null;
			yield return null;
			Destroy(pileSmall);
			Destroy(wirePileDP);
			
			leftPiece.SetActive(false);
			centerPiece.SetActive(true);
			
			oldMan.wired = true;

			Destroy (gameObject);
		}
	}
	#endregion
}
