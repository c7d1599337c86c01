/*
 * A pickup that adds two inventory items at once. Used walks the player over when the item is
 * reachable or close enough. PickUp then plays a standing, crouching or medium-crouch pick-up and
 * adds both items at the animation's midpoint. It also hides the renderer, registers the object
 * for saving and destroys it when the animation ends. On load both items are restored unless
 * recorded as used, or the load is forwarded to LoadOverride.
 */
using UnityEngine;
using System.Collections;

public class PickUpTwoItem : SavableObject {

	public bool doubleSided;
	public bool shouldCrouch;
	public bool crouchMed;
	public string myName;
	public string description;
	public string uid;
	public string myName2;
	public string description2;
	public string uid2;
	public string pickupText;
	public Texture2D inventoryImage;
	public Texture2D inventoryImage2;
	public bool justDestroyScript;
	public bool cheat;
	/// <summary>
	/// When set, loading is handed to this component by message and nothing is restored here.
	/// </summary>
	public MonoBehaviour LoadOverride;
	public bool reachable = true;
	public float pickupDistance = 1;
	public bool alwaysAddToInventoryOnLoad;
	public Renderer objectRenderer;
    
	void Used () {
		// A reachable object passes at any distance; otherwise the player must already be within
		// pickupDistance.
		if( reachable || Vector3.Distance( transform.position , Samus.instance.transform.position) < pickupDistance) {
			StartCoroutine(Samus.instance.WalkToTargetAndCallBack( transform.position , pickupDistance , doubleSided , this , "PlayerArivedAtPickupObject" , null , null , false ) );
		} else {
			OnScreenMessages.ShowText(Strings.cantReachItFromHere);
		}
    }
    
	IEnumerator PlayerArivedAtPickupObject () {
        yield return StartCoroutine(PickUp());
        Samus.state = Samus.State.Idle;
		Samus.instance.anim.CrossFade("Idle");
	}

	public virtual IEnumerator PickUp(){
		string anim;
		if(shouldCrouch) {
			AudioWrapper.PostEvent( "Player_Crouch" , Samus.instance.gameObject );
			if(crouchMed){
				anim = "PickUpCrouchMed";
			}else{
				anim = "PickUpCrouch";
			}
		} else {
			anim = "PickUp";
		}
		Samus.instance.anim.CrossFade(anim);
		// Both items are added at the animation's midpoint. The object is hidden then but
		// destroyed only after the animation ends.
		while(Samus.instance.anim[anim].normalizedTime < 0.5f) {
			yield return null;
		}

		AudioWrapper.PostEvent( "Generic_PickUpObject" , this.gameObject );
		if( AudioWrapper.notUsingWwise && audio) {
			audio.Play();
		}

		Inventory.inventory.Add( new Item( myName , description , uid , inventoryImage  ) );
		Inventory.inventory.Add( new Item( myName2 , description2 , uid2 , inventoryImage2  ) );
		OnScreenMessages.ShowText(pickupText);
		if(objectRenderer)
			objectRenderer.enabled = false;
		SaveManager.AddGameObjectToSaveList(gameObject);

        while( Samus.instance.anim.IsPlaying(anim)) {
            yield return null;
        }

        Samus.state = Samus.State.Idle;
		Samus.instance.anim.CrossFade("Idle");
		Destroy( gameObject );
	}

	void ForcePickup(){
		Inventory.inventory.Add( new Item( myName , description , uid , inventoryImage  ) );
		Inventory.inventory.Add( new Item( myName2 , description2 , uid2 , inventoryImage2  ) );
		OnScreenMessages.ShowText(pickupText);
	}

	public override void SaveManager_Load ()
	{
		if(LoadOverride == null){
			// Each item is checked under its own key, "HasUsed" plus its uid, so a uid of "Key"
			// looks up "HasUsedKey". alwaysAddToInventoryOnLoad restores both items regardless.
			if( !SaveManager.LoadHasUsedItem( "HasUsed"+uid ) || alwaysAddToInventoryOnLoad) {
				Inventory.inventory.Add( new Item( myName , description , uid , inventoryImage  ) );
			}
			if( !SaveManager.LoadHasUsedItem( "HasUsed"+uid2 ) || alwaysAddToInventoryOnLoad) {
				Inventory.inventory.Add( new Item( myName2 , description2 , uid2 , inventoryImage2  ) );
			}
			Destroy(gameObject);
		}else{
			LoadOverride.SendMessage("SaveManager_Load");
		}
	}
	void Awake () {
		// Descriptions arrive as localization keys and are converted before the cheat below adds
		// items with them.
		description = Strings.GetLocTextWithKey( description );
		description2 = Strings.GetLocTextWithKey( description2 );
		// pickupText is converted only when it is not null.
		if(pickupText != null)
            pickupText = Strings.GetLocTextWithKey(pickupText);
		if(cheat){
			Debug.LogWarning("Cheat Pickup called from gameobject: "+gameObject.name);
			ForcePickup();
		}
	}
}
