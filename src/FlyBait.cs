/*
 * Has the player set down syrup bait so the bugs gather to feed, then turns on a flies trigger.
 * Interact runs the crouch clip, showing the ground jar at its midpoint, then walks the player 3
 * units back. The arrival callback removes the item, enables the trigger, records the save and
 * destroys this object. SaveManager_Load applies the same end state.
 */
using System.Collections;
using UnityEngine;

public class FlyBait : InteractiveObject {
    public GameObject groundJar;
    public Animation bugs;
    public GameObject flyObjectTrigger;

    public override IEnumerator Interact() {
        AudioWrapper.PostEvent("Player_Crouch", Samus.instance.gameObject);
        Samus.instance.anim.CrossFade("PickUpCrouch");
        while (Samus.instance.anim["PickUpCrouch"].normalizedTime < 0.5f) {
            yield return null;
        }
        AudioWrapper.PostEvent("E2_5_UseSyrup", bugs.gameObject);
        groundJar.SetActive(true);
        // Plays the crouch sound again at 72% of the clip, then waits for the clip to finish.
        while (Samus.instance.anim["PickUpCrouch"].normalizedTime < 0.72f) {
            yield return null;
        }
        AudioWrapper.PostEvent("Player_Crouch", Samus.instance.gameObject);
        while (Samus.instance.anim.IsPlaying("PickUpCrouch")) {
            yield return null;
        }
        bugs.CrossFade("Feed", 3f);
        StartCoroutine(Samus.instance.WalkToTargetAndCallBack(new Vector3(transform.position.x - 3f, transform.position.y, transform.position.z), 0.01f, true, this, "ArivedAndBackOffPoint", null, null, true));
    }
    IEnumerator ArivedAndBackOffPoint() {
        Inventory.Remove(matchingUID);
        flyObjectTrigger.SetActive(true);
        // Saved only on arrival, after the item is removed and the trigger enabled.
        SaveManager.AddGameObjectToSaveList(gameObject);
        // Waits one frame before returning control and destroying this object.
        yield return null;
        Samus.instance.transferToNIS = false;
        Samus.state = Samus.State.Idle;
        Destroy(gameObject);
    }

    public override void SaveManager_Load() {
        groundJar.SetActive(true);
        bugs.CrossFade("Feed", 3f);
        flyObjectTrigger.SetActive(true);
        Destroy(gameObject);
    }

}
