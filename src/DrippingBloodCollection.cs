/*
 * Lets the player fill a pan with blood when the selected inventory item matches this object and
 * the linked CrucifiedBob's talkedAboutTheRat flag is set. AttemptUseWithObject walks the player
 * over and names PlayerArivedAtBloodDripping as the callback. That callback runs Interact and then
 * idles the player. Interact swaps the metal pan for a bloody pan item, registers the object for
 * saving and destroys it. SaveManager_Load rebuilds that outcome when a save is loaded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DrippingBloodCollection : InteractiveObject {
	public Transform standLocation;
	public GameObject pan;
	public Transform blood;
	public Texture2D bloodyPan;
	public CrucifiedBob bob;
	public bool cheat;

	void Start () {
		if(cheat){
			Debug.LogWarning("Cheat called from dripping blood");
			Inventory.inventory.Add( new Item( "Blood" , Strings.panWithBlood , "BloodPan" , bloodyPan ) );
		}
	}
	public override void AttemptUseWithObject ()
	{
		if( Inventory.selectedItem.uid == matchingUID && !activated ) {
			if( bob.talkedAboutTheRat ) {
				OnScreenMessages.ShowText(Strings.gatheringARIDBlood);
				// The callback is given by name as a string, so it must match the
				// PlayerArivedAtBloodDripping method name exactly.
				StartCoroutine( Samus.instance.WalkToTargetAndCallBack( transform.position, minDistance, doubleSided , this , "PlayerArivedAtBloodDripping" , null , null , false ) );
			} else {
				OnScreenMessages.ShowText(Strings.couldGatherBlood);
			}
		} else {
			OnScreenMessages.ShowText(Strings.thatDoesntWork);
		}
	}
	IEnumerator PlayerArivedAtBloodDripping () {
		yield return StartCoroutine( Interact() );
		Samus.state = Samus.State.Idle;
		Samus.instance.anim.CrossFade( "Idle" );
	}
	public override System.Collections.IEnumerator Interact ()
	{
		AudioWrapper.PostEvent( "Player_Crouch" , Samus.instance.gameObject );
		Samus.instance.anim.CrossFade( "PickUpCrouch" , 0.2f );
		Samus.instance.anim["PickUpCrouch"].speed = 1.5f;
		// The crouch plays at 1.5 speed until it is half done. Speed 0 then holds the pose while
		// the pan stays visible for five seconds, and speed 1 finishes the animation.
		while( Samus.instance.anim["PickUpCrouch"].normalizedTime < 0.5f ) {
            yield return null;
		}
        Samus.instance.anim["PickUpCrouch"].speed = 0f;
        pan.SetActive(true);
        Inventory.Remove("MetalPan");

		yield return new WaitForSeconds(5);
        Samus.instance.anim["PickUpCrouch"].speed = 1f;
        yield return new WaitForSeconds(0.1f);
        pan.SetActive(false);
        AudioWrapper.PostEvent("Player_Crouch", Samus.instance.gameObject);
        while (Samus.instance.anim.IsPlaying("PickUpCrouch")) {
            yield return null;
        }
		Inventory.inventory.Add( new Item( "Blood" , Strings.panWithBlood , "BloodPan" , bloodyPan ) );

		OnScreenMessages.ShowText(Strings.drawOutTheAnimal);
		SaveManager.AddGameObjectToSaveList( gameObject );
        Samus.instance.transferToNIS = false;
		Samus.instance.anim.Play( "Idle" );
		Samus.state = Samus.State.Idle;
		// Detaches blood from this object so it is not destroyed along with it below.
		blood.parent = null;
		Destroy(gameObject);
	}
	public override void SaveManager_Load ()
	{
		// On load the bloody pan is given back unless the save records it as used. The object is
		// removed either way.
		if(!SaveManager.LoadHasUsedItem( "HasUsedBloodPan" ) ) {
			Inventory.inventory.Add( new Item( "Blood" , Strings.panWithBlood , "BloodPan" , bloodyPan ) );
		}
		Destroy(gameObject);
	}
}
