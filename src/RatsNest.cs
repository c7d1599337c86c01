/*
 * Handles using a blood-filled pan on the nest. The player walks over and sets the pan down, the
 * rat is marked as fed and a Rat conversation plays, after which the nest object is removed.
 * AttemptUseWithObject picks a response from the selected item's uid, and Interact runs the timed
 * crouch animation. MonologueEnd, passed to the dialogue system as its end callback, returns
 * control to the player.
 */
using UnityEngine;
using System.Collections;

public class RatsNest : InteractiveObject
{
    // Inspector set
    public Transform	standLocation;	
    public GameObject	pan;
    public Rat rat;
    
    public override void AttemptUseWithObject()
    {
        // Once activated is true, every item, BloodPan included, gets the generic refusal.
        if ( Inventory.selectedItem.uid == "BloodPan"   &&   activated == false )
        {
            if ( Vector3.Distance(transform.position, Samus.instance.transform.position) < unreachableRange  ||  reachable == true )
            {
                if ( walkToPoint == null )
                    StartCoroutine(Samus.instance.WalkToTargetAndCallBack(transform.position, minDistance, false, this, "PlayerArivedAtInteractiveObject", null, null, false));
                else
                    StartCoroutine(Samus.instance.WalkToTargetAndCallBack(walkToPoint.position, minDistance, false, this, "PlayerArivedAtInteractiveObject", null, null, false));
            }
            else
                OnScreenMessages.ShowText(Strings.cantReachItFromHere);
        }
        else if ( Inventory.selectedItem.uid == "MetalPan" && activated == false )
        {
            // The plain metal pan gets a hint rather than the generic refusal.
            OnScreenMessages.ShowText(Strings.IShouldPutSomethingInIt);
        }
        else
            OnScreenMessages.ShowText(Strings.thatDoesntWork);
    }

    public override IEnumerator Interact()
    {
        Inventory.Remove("BloodPan");

        AudioWrapper.PostEvent("Player_Crouch", Samus.instance.gameObject);


        Samus.instance.anim.Play("PickUpCrouch");
        while ( Samus.instance.anim["PickUpCrouch"].normalizedTime < .5f)
            yield return null;
        // Freezing the clip at its midpoint holds the crouch for the half-second while the pan
        // appears.
        Samus.instance.anim["PickUpCrouch"].speed = 0;

        pan.SetActive(true);
        // Detaching the pan keeps it in the scene when MonologueEnd destroys this object, if it
        // was a child of it.
        pan.transform.parent = null;
        
        // Update Rat
        rat.hasFood = true;
        
        yield return new WaitForSeconds(.5f);
        Samus.instance.anim["PickUpCrouch"].speed = 1;
        while ( Samus.instance.anim["PickUpCrouch"].normalizedTime < .72f)
            yield return null;


        AudioWrapper.PostEvent("Player_Crouch", Samus.instance.gameObject);
        yield return new WaitForSeconds(.8f);
        DialogueSystem.main.Enable( ConversationBuilder.BuildConversationWithName("Rat"), this, new Delegates.VoidDelegate(MonologueEnd) );
    }
    
    void MonologueEnd()
    {
        Samus.state = Samus.State.Idle;
        Samus.instance.transferToNIS = false;
        Destroy(gameObject);
    }
}
