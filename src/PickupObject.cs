/*
 * Lets the player walk to a world item, play a pickup animation and move the item into the
 * inventory, and restores that result on load. Used checks reach and asks Samus to walk over,
 * naming PlayerArivedAtPickupObject as the callback. That callback runs PickUp, which times the
 * sound, the inventory entry, hiding and save-list registration against the animation before
 * destroying the object. SaveManager_Load repeats the inventory step without animation or hands
 * off to LoadOverride. Awake localizes the text fields and, when cheat is set, grants the item at
 * once through ForcePickup.
 */
using System.Collections;
using UnityEngine;

/*	
PlayerArivedAtPickupObject
  |
PickUp
*/

public class PickupObject : SavableObject
{
	// Inspector set
	public bool	doubleSided;
	public bool	shouldCrouch;
	public bool	pickupHigh;
	public bool	crouchMed;
	public string myName;
	public string description;
    public string uid;
	public string pickupText;
    public Texture2D inventoryImage;
    public bool justDestroyScript;
    public bool cheat;
	public MonoBehaviour LoadOverride;
    public bool alwaysAddToInventoryOnLoad = false;
	public Renderer objectRenderer;
	public GameObject[] stuffToDeleteOnPickup;
	public bool destroyMyParent;
    public string wwiseEventName;

    public bool reachable = true;
    /// <summary>
    /// Used both as the reach radius when reachable is false and as the stop distance for the walk.
    /// </summary>
    public float pickupDistance = 1;

	void Used()
	{
        if (reachable || Vector3.Distance(transform.position, Samus.instance.transform.position) < this.pickupDistance)
            StartCoroutine(Samus.instance.WalkToTargetAndCallBack(this.transform.position, pickupDistance, doubleSided, this, "PlayerArivedAtPickupObject", null, null, false));
        else
            OnScreenMessages.ShowText(Strings.cantReachItFromHere);
	}
	
	IEnumerator PlayerArivedAtPickupObject()
	{
		yield return StartCoroutine(PickUp());
		Samus.state = Samus.State.Idle;
		Samus.instance.anim.CrossFade("Idle");
	}

	public virtual IEnumerator PickUp()
	{
        string anim;
		// pickupHigh wins over shouldCrouch, and crouchMed is read only when crouching, e.g.
		// shouldCrouch and crouchMed set gives PickUpCrouchMed.
		if (pickupHigh)
			anim = "PickUpHigh";
		else if (shouldCrouch)
		{
            AudioWrapper.PostEvent("Player_Crouch", Samus.instance.gameObject);
			if (crouchMed)
				anim = "PickUpCrouchMed";
			else
				anim = "PickUpCrouch";
		}
		else
			anim = "PickUp";
	
		Samus.instance.anim.CrossFade(anim);
		// The item changes hands at the animation's midpoint, so the sound, the inventory entry
		// and the hiding line up with the reach.
		while (Samus.instance.anim[anim].normalizedTime < .5f)
			yield return null;
		
        // An empty event name falls back to the generic pickup event, and in the non-event audio
        // mode the object's own AudioSource also plays.
        if (this.wwiseEventName == string.Empty)
        {
            AudioWrapper.PostEvent("Generic_PickUpObject", this.gameObject);
            if (AudioWrapper.notUsingWwise && audio)
                audio.Play();
        }
        else
            AudioWrapper.PostEvent(this.wwiseEventName, this.gameObject);

        Inventory.inventory.Add(new Item(myName, description, uid, inventoryImage));
		OnScreenMessages.ShowText(pickupText);
		if (objectRenderer)
			objectRenderer.enabled = false;
		foreach (GameObject g in stuffToDeleteOnPickup)
			Destroy(g);
		
		SaveManager.AddGameObjectToSaveList(this.gameObject);
		
		if (shouldCrouch)
		{
			// Crouch pickups post the crouch sound a second time, at 72% of the clip.
			while (Samus.instance.anim[anim].normalizedTime < .72f)
				yield return null;
            AudioWrapper.PostEvent("Player_Crouch", Samus.instance.gameObject);
		}
		
        while (Samus.instance.anim.IsPlaying(anim))
			yield return null;

		// Control returns to the player here, after the clip has fully finished.
		Samus.state = Samus.State.Idle;
		Samus.instance.anim.CrossFade("Idle");
        // With destroyMyParent, the whole parent object is removed, taking this object with it.
        if (!destroyMyParent)
		    Destroy(this.gameObject);
        else
            Destroy(this.transform.parent.gameObject);
	}
	
    public void ForcePickup()
    {
        Debug.LogWarning("Cheat called from pickup: " + gameObject.name);
        // Unlike PickUp, this skips the animation, the save list and destroying the object.
        Inventory.inventory.Add(new Item(myName, description, uid, inventoryImage));
        OnScreenMessages.ShowText(pickupText);
    }

	public override void SaveManager_Load()
	{
	    if (LoadOverride == null)
        {
            // The item comes back unless the save marks HasUsed plus uid as used, e.g. uid Wrench
            // checks HasUsedWrench; alwaysAddToInventoryOnLoad restores it regardless.
            if (SaveManager.LoadHasUsedItem("HasUsed" + uid)==false || alwaysAddToInventoryOnLoad)
            {
                Inventory.inventory.Add(new Item(myName, description, uid, inventoryImage));
            }

            if ( objectRenderer )
                objectRenderer.enabled = false;
            Destroy( gameObject );

        } else {
		LoadOverride.SendMessage("SaveManager_Load");
		}
	}

	void Awake()
	{
		description = Strings.GetLocTextWithKey(description);
		// Empty pickup text stays empty rather than being looked up, while description always goes
		// through localization.
		if (pickupText != string.Empty)
			pickupText = Strings.GetLocTextWithKey(pickupText);
		
        if (this.cheat)
        {
            this.ForcePickup();
        }
	}
}
