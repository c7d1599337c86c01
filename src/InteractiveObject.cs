/*
 * Abstract base for objects used with an inventory item. AttemptUseWithObject checks the selected
 * item against matchingUID, marks the object activated and walks the player to it or to
 * walkToPoint. PlayerArivedAtInteractiveObject is named as the callback: it runs the subclass's
 * Interact, then can idle the player and destroy the object. TurnAndPlayUseAnimPart1 and Part2
 * form a pair. The first turns the player to zero rotation and freezes the pick-up pose; the
 * second finishes the pose and turns back.
 */
using UnityEngine;
using System.Collections;

public abstract class InteractiveObject: SavableObject {

	public bool reachable = true;
	public string matchingUID = string.Empty;
	public bool doubleSided;
	public bool destroy;
	public float minDistance = 2;
	public float unreachableRange = 2;
	public bool finishInteraction = true;
	public string onInteractString = string.Empty;
	public Transform walkToPoint;
    public bool lockOrientationOnArival;
    public bool playGlitchEffect;

	/// <summary>
	/// Set on a matching use so the object cannot be triggered again. It is cleared here only when
	/// the object proves out of reach.
	/// </summary>
	[HideInInspector]
	public bool activated;
    
    public void Awake() {
        // The inspector value is a localization key, replaced by its text at Awake.
        if(onInteractString != string.Empty) {
            onInteractString = Strings.GetLocTextWithKey(onInteractString);
        }
    }

	public virtual void AttemptUseWithObject(){
        if( Inventory.selectedItem.uid == matchingUID && activated == false ) {
          
            activated = true;
            if(onInteractString != string.Empty) {
                OnScreenMessages.ShowText(onInteractString);
            }

            if(playGlitchEffect)
                GlitchScreenEffect.instance.PlaySmallGlitchEvent();

            // Because of the ||, a reachable object passes at any distance. An unreachable one
            // passes only when closer than unreachableRange. With the default 2, an unreachable
            // object 1.5 units away is still walked to.
            if(Vector3.Distance(transform.position, Samus.instance.transform.position) < unreachableRange || reachable == true) {
                if(walkToPoint == null) {
                    StartCoroutine( Samus.instance.WalkToTargetAndCallBack( transform.position, minDistance, doubleSided, this, "PlayerArivedAtInteractiveObject", null, null, lockOrientationOnArival) );
                } else {
                    StartCoroutine( Samus.instance.WalkToTargetAndCallBack(walkToPoint.position, minDistance, doubleSided, this, "PlayerArivedAtInteractiveObject", null, null, lockOrientationOnArival) );
                }
            } else {
                OnScreenMessages.ShowText(Strings.cantReachItFromHere);
                // Clearing activated lets the player try again from closer.
                activated = false;
            }
		} else if(gameObject.GetComponent<UselessItemText>()) {
			UselessItemText tempItem = gameObject.GetComponent<UselessItemText>();
			if( !tempItem.AtteptToDisplayFailureString() ) {
				OnScreenMessages.ShowText(Strings.thatDoesntWork);
			}
		} else {
			OnScreenMessages.ShowText(Strings.thatDoesntWork);
		}
    }

	IEnumerator PlayerArivedAtInteractiveObject (){
		yield return StartCoroutine( Interact() );
		// With finishInteraction false, Interact's own code has to return the player to idle.
		if( finishInteraction ){
			Samus.state = Samus.State.Idle;
			Samus.instance.anim.CrossFade("Idle");
			if(destroy) {
				yield return null;
				Destroy(gameObject);
			}
		}
    }

	public IEnumerator TurnAndPlayUseAnimPart1(){

		SaveManager.AddGameObjectToSaveList( gameObject );
		Samus.instance.anim["PickUp"].speed = 1;
		string animName = "TurnCW90";
		// Part1 and Part2 choose opposite turns for the same facing, so Part2 undoes Part1's turn.
		if( !Samus.facingLeft)
            animName = "TurnCCW90";
		Samus.instance.anim.Play(animName);

		while(Samus.instance.anim.IsPlaying(animName)){
			yield return null;
		}
		yield return null;
		yield return null;
        Samus.instance.charTransform.eulerAngles = new Vector3(0 , 0, 0);
        Samus.instance.anim.Play("PickUp");
		// Stops at 45% of the pick-up and freezes it there; the IsPlaying check ends the wait if
		// the clip stops first. The pose stays frozen until Part2 sets the speed back to 1.
		while(Samus.instance.anim["PickUp"].normalizedTime < 0.45f && Samus.instance.anim.IsPlaying("PickUp")){
			yield return null;
		}
		Samus.instance.anim["PickUp"].speed = 0;
	}

	public IEnumerator TurnAndPlayUseAnimPart2(){
		Samus.instance.anim["PickUp"].speed = 1;
		while(Samus.instance.anim.IsPlaying("PickUp")){
			yield return null;
		}
		yield return null;
		yield return null;
		string animName = "TurnCCW90";
		if( !Samus.facingLeft)
            animName = "TurnCW90";

		Samus.instance.anim.Play(animName);
		while(Samus.instance.anim.IsPlaying(animName)){
			yield return null;
		}
        // Snaps to an exact -90 or 90 yaw for the current facing after the turn back.
        if(Samus.facingLeft)
            Samus.instance.charTransform.eulerAngles = new Vector3(0 , -90, 0);
        else
            Samus.instance.charTransform.eulerAngles = new Vector3(0 , 90, 0);
        Samus.instance.anim.Play("Idle");
	}
	public abstract IEnumerator Interact();
}
