/*
 * Plays a scripted sequence in which the player grabs a jar of flies, carries it to floating
 * debris and shoves the debris out, after which a fish starts jumping. Interact times each step
 * off the normalized time of the added "flies" clip. Control goes back to the player through the
 * ArivedAndBackOffPoint walk callback. SaveManager_Load rebuilds the end state directly and
 * destroys this object.
 */
using System.Collections;
using UnityEngine;

public class FloatingDebris : InteractiveObject {
    public Animation debrisAnim;
    public JumpingFish fish;
    public AnimationClip clip;
    public Transform jar;
    public Transform debris;
    public MovetowardsPoint fliesMover;
    public GameObject trigger;

    public override IEnumerator Interact() {
        // Recorded at the start of the sequence rather than at its end.
        SaveManager.AddGameObjectToSaveList(gameObject);
        Samus.instance.anim.AddClip(clip, "flies");
        Samus.instance.anim.Play("flies");
        while (Samus.instance.anim["flies"].normalizedTime < 0.16f) {
            yield return null;
        }
        // At 16% of the clip the jar moves into the player's hand slot with a fixed local pose.
        jar.parent = Samus.instance.handSlot;
        jar.localPosition = new Vector3(-0.159f, 0.06f, -0.0141f);
        jar.localEulerAngles = new Vector3(66.338f, 113.08f, 120.048f);
        fliesMover.enabled = true;
        if (trigger) {
            // TriggerExited is sent before the trigger is destroyed, so its exit handling still
            // runs.
            trigger.SendMessage("TriggerExited");
            Destroy(trigger);
        }
        AudioWrapper.PostEvent("E2_5_GrabFliesJar", jar.gameObject);
        while (Samus.instance.anim["flies"].normalizedTime < 0.2f) {
            yield return null;
        }

        // Between 20% and 45% of the clip the player is pushed forward at speed 2 each frame, then
        // stopped.
        while (Samus.instance.anim["flies"].normalizedTime < 0.45f) {
            Samus.instance.currentSpeed = 2f;
            Samus.instance.MoveControllerSimple();
            yield return null;
        }
        Samus.instance.currentSpeed = 0f;
        while (Samus.instance.anim["flies"].normalizedTime < 0.58f) {
            yield return null;
        }
        AudioWrapper.PostEvent("E2_5_PlaceFliesJar", jar.gameObject);
        // At 58% the jar is reparented to the debris with the same pose that SaveManager_Load
        // uses.
        jar.parent = debris;
        jar.localEulerAngles = new Vector3(0f, 0f, 90f);
        jar.localPosition = new Vector3(-0.19f, 0f, 0.08f);

        while (Samus.instance.anim["flies"].normalizedTime < 0.82f) {
            yield return null;
        }
        debrisAnim.Play("ShoveToFloat");
        AudioWrapper.PostEvent("E2_5_KickFliesJar", jar.gameObject);
        yield return new WaitForSeconds(0.6f);

        // Walks 3 units toward negative x; ArivedAndBackOffPoint then returns control to the
        // player.
        StartCoroutine(Samus.instance.WalkToTargetAndCallBack(new Vector3(transform.position.x - 3f, transform.position.y, transform.position.z), 0.01f, true, this, "ArivedAndBackOffPoint", null, null, true));
        Destroy(GetComponent<DataPoint>());
        while (debrisAnim.IsPlaying("ShoveToFloat")) {
            yield return null;
        }
        debrisAnim.Play("FloatIdle");
        fish.StartJumping();

    }
    void ArivedAndBackOffPoint() {
        Samus.instance.transferToNIS = false;
        Samus.state = Samus.State.Idle;
    }

    public override void SaveManager_Load() {
        if (trigger) {
            Destroy(trigger);
        }
        // The end state is rebuilt only when jar is set; the trigger and this object are removed
        // either way.
        if (jar) {
            jar.parent = debris;
            jar.localEulerAngles = new Vector3(0f, 0f, 90f);
            jar.localPosition = new Vector3(-0.19f, 0f, 0.08f);
            fliesMover.enabled = true;
            debrisAnim.Play("FloatIdle");
            fish.StartJumping();
        }
        Destroy(gameObject);
    }
}
