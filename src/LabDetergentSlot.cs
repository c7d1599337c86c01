/*
 * Turns the player to the detergent slot, plays a fiddle clip, then sets the static fishGutsLoaded
 * flag that the shower handle reads to pick green water, and removes the matching item. Loading a
 * save only sets the flag again.
 */
using UnityEngine;
using System.Collections;

public class LabDetergentSlot : InteractiveObject {

	public AnimationClip fiddleWithTruck;

	public static bool fishGutsLoaded;
	
	public override IEnumerator Interact(){
		SaveManager.AddGameObjectToSaveList(gameObject);
		string animName = "TurnCW90";
		
		// The turn direction depends on facing; the rotation is then forced to 0 before the fiddle
		// clip.
		if(!Samus.facingLeft)
			animName = "TurnCCW90";
		
		Samus.instance.anim.Play(animName);
		
		while(Samus.instance.anim.IsPlaying(animName))
			yield return null;
		
		// The clip is added only for this interaction and removed once idle is restored.
		Samus.instance.anim.AddClip(fiddleWithTruck, "fiddleWithTruck");
		
		Samus.instance.anim.Play("fiddleWithTruck");
		Samus.instance.charTransform.eulerAngles = new Vector3(0,0,0);
		AudioWrapper.PostEvent("E2_4_PlaceFishGutsIntoDetergentSlot", gameObject);
		
		while(Samus.instance.anim.IsPlaying("fiddleWithTruck"))
			yield return null;
		
		animName = "TurnCCW90";
		
		Samus.instance.anim.CrossFade(animName);
		
		while(Samus.instance.anim.IsPlaying(animName))
			yield return null;
		
		// After turning back, the rotation is forced to -90 and the orientation set left, so the
		// player leaves facing left however they arrived.
		Samus.instance.charTransform.eulerAngles = new Vector3(0,-90,0);

		Samus.instance.anim.Play("Idle");
		Samus.instance.SetOrientationToLeft();
		Samus.state = Samus.State.Idle;
		Samus.instance.transferToNIS = false;
		Samus.instance.anim.RemoveClip("fiddleWithTruck");
		
		OnScreenMessages.ShowText(Strings.usedGuts);
		
		fishGutsLoaded = true;
		
		Inventory.Remove(matchingUID);
		}
	
	public override void SaveManager_Load () {
		fishGutsLoaded = true;
		}
	}
