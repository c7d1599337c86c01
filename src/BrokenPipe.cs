/*
 * Lets the player pour a reactant into a pipe, which tints a linked mushroom purple or yellow,
 * then cuts to the queen being fed that color. AttemptUseWithObject applies the same state rules
 * as the mushroom and starts a walk whose arrival callback removes the item and starts
 * TintEverything. That coroutine records the save entry, runs the pour animation and two camera
 * moves, and fades the mushroom's color through CrossFadeColor. It then hands the camera and
 * listener over to the queen. SaveManager_Load reapplies the saved color.
 */
using System.Collections;
using UnityEngine;

public class BrokenPipe : InteractiveObject {

    /// <summary>
    /// Set to Purple or Yellow only inside TintEverything or SaveManager_Load.
    /// </summary>
    public State state = State.Normal;
    public enum State { Normal, Purple, Yellow };

    public static BrokenPipe instance;
    /// <summary>
    /// The mushroom whose _EMIColor is tinted; the pipe itself is not recolored.
    /// </summary>
    public Renderer mushroom;
    public Transform camPoint1;
    public Transform camPoint2;
    public Transform camPointQueen;

    public AudioListener playerListener;
    public AudioListener queenListener;

    public string matchingUIDYellow = "ReactantYellow";
    private Color yellow = new Color(0.85f, 0.85f, 0.3f);
    private Color purple = new Color(0.545f, 0.313f, 0.933f);

    void Start() {
        instance = this;
    }

    public override void AttemptUseWithObject() {
        if (Inventory.selectedItem.uid == matchingUID) {
            if (state == State.Normal) {
                // Arrival calls PlayerArivedToUsePurple by name, so the string must match that
                // method.
                StartCoroutine(Samus.instance.WalkToTargetAndCallBack(transform.position, minDistance, doubleSided, this, "PlayerArivedToUsePurple", null, null, lockOrientationOnArival));
            } else if (state == State.Yellow) {
                OnScreenMessages.ShowText(Strings.iDontWantToCauseAnExplosionHere);
            } else {
                OnScreenMessages.ShowText(Strings.IveAlreadyDoneThat);
            }
        } else if (Inventory.selectedItem.uid == matchingUIDYellow) {
            if (state == State.Normal) {
                StartCoroutine(Samus.instance.WalkToTargetAndCallBack(transform.position, minDistance, doubleSided, this, "PlayerArivedToUseYellow", null, null, lockOrientationOnArival));
            } else if (state == State.Purple) {
                OnScreenMessages.ShowText(Strings.iDontWantToCauseAnExplosionHere);
            } else {
                OnScreenMessages.ShowText(Strings.IveAlreadyDoneThat);
            }
        }else if (gameObject.GetComponent<UselessItemText>()) {
            UselessItemText useless = gameObject.GetComponent<UselessItemText>();
            if (!useless.AtteptToDisplayFailureString()) {
                OnScreenMessages.ShowText(Strings.thatDoesntWork);
            }
        } else {
            OnScreenMessages.ShowText(Strings.thatDoesntWork);
        }
    }

    #region TINTING
    void PlayerArivedToUsePurple() {
        // Removes the item by the literal uid ReactantPurple.
        Inventory.Remove("ReactantPurple");
        StartCoroutine(TintEverything("Purple"));
    }
    void PlayerArivedToUseYellow() {
        Inventory.Remove("ReactantYellow");
        StartCoroutine(TintEverything("Yellow"));
    }

    IEnumerator TintEverything(string colorToTint) {

        // The save entry is written first, before any animation, with the color string that
        // SaveManager_Load later compares against.
        SaveManager.AddGameObjectToSaveList(gameObject, colorToTint);
        Samus.instance.anim["PickUp"].speed = 1f;
        Samus.instance.anim.Play("PickUp");
        // Plays the pick-up clip to its midpoint and freezes it there while the pour sound and
        // camera moves run.
        while (Samus.instance.anim["PickUp"].normalizedTime < 0.5f) {
            yield return null;
        }
        Samus.instance.anim["PickUp"].speed = 0f;
        AudioWrapper.PostEvent("E2_5_PourChemicalInPipe", gameObject);


        yield return new WaitForSeconds(0.5f);

        // Two camera points 0.6 seconds apart; one second later the clip resumes and the tint
        // begins.
        Samus.instance.CameraTriggerEntered(camPoint1.position, true, true, false);

        yield return new WaitForSeconds(0.6f);

        Samus.instance.CameraTriggerEntered(camPoint2.position, true, true, false);

        yield return new WaitForSeconds(1f);
        Samus.instance.anim["PickUp"].speed = 1f;
        // The fade runs alongside the three-second wait below, and state is set right after the
        // fade starts.
        StartCoroutine(CrossFadeColor(colorToTint));
        if (colorToTint == "Yellow") {
            state = State.Yellow;
        } else {
            state = State.Purple;
        }


        yield return new WaitForSeconds(3f);
        FadeInOut.instance.FadeOut(1f);
        yield return new WaitForSeconds(1f);
        playerListener.enabled = false;
        queenListener.enabled = true;
        Samus.instance.CameraTriggerEntered(camPointQueen.position, true, true, false);
        yield return null;
        PlayerCameraController.instance.SnapToTarget();
        yield return new WaitForSeconds(1f);
        FadeInOut.instance.FadeIn(1f);
        QueenSlugFeeder.instance.Feed(colorToTint);
        // Listeners, camera, Idle state and the save are restored only if the queen is still
        // Normal after Feed. Otherwise the coroutine stops with the queen listener active.
        if (SlugQueen.instance.state == SlugQueen.State.Normal) {
            yield return new WaitForSeconds(11f);
            FadeInOut.instance.FadeOut(1f);
            yield return new WaitForSeconds(1.0f);
            playerListener.enabled = true;
            queenListener.enabled = false;
            Samus.instance.CameraTriggerExited();
            yield return null;
            PlayerCameraController.instance.SnapToTarget();
            yield return new WaitForSeconds(1f);
            FadeInOut.instance.FadeIn(1f);
            yield return new WaitForSeconds(0.5f);
            Samus.instance.transferToNIS = false;
            Samus.state = Samus.State.Idle;
            SaveManager.Save();
        }
    }
    /// <summary>
    /// Fades from the mushroom's current _EMIColor to the target over about one second. MoveTowards
    /// clamps lTime at exactly 1, which ends the loop.
    /// </summary>
    IEnumerator CrossFadeColor(string color) {
        AudioWrapper.PostEvent("E2_5_PipeMushroomChangeColor", mushroom.gameObject);
        float lTime = 0f;
        // Reading mushroom.material gives that renderer its own material instance, so these writes
        // affect only this mushroom.
        Color lerpColor = mushroom.material.GetColor("_EMIColor");
        Color lerpFromColor = lerpColor;

        if (color == "Purple") {
            while (lTime != 1f) {
                lTime = Mathf.MoveTowards(lTime, 1f, Time.deltaTime);
                lerpColor = Color.Lerp(lerpFromColor, purple, lTime);
                mushroom.material.SetColor("_EMIColor", lerpColor);
                yield return null;
            }
        } else {
            while (lTime != 1f) {
                lTime = Mathf.MoveTowards(lTime, 1f, Time.deltaTime);
                lerpColor = Color.Lerp(lerpFromColor, yellow, lTime);
                mushroom.material.SetColor("_EMIColor", lerpColor);
                yield return null;
            }
        }
    }
    #endregion


    public override IEnumerator Interact() {
        yield return null;
    }

    /// <summary>
    /// Applies the saved tint at once; an arg other than Yellow or Purple leaves state Normal.
    /// </summary>
    public override void SaveManager_Load(string arg) {
        if (arg == "Yellow") {
            state = State.Yellow;
            mushroom.material.SetColor("_EMIColor", yellow);
        }
        if (arg == "Purple") {
            state = State.Purple;
            mushroom.material.SetColor("_EMIColor", purple);
        }
    }
}
