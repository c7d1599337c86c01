/*
 * Lets the player pour one of two reactant items on a mushroom, tinting it purple or yellow, and
 * then cuts to the queen being fed that color. AttemptUseWithObject checks the selected item
 * against state and starts a walk. The walk's arrival callback runs the matching pour coroutine,
 * which fades the material's _EMIColor, removes the item, sets state and jogs the player away. The
 * jog's arrival callback runs ArivedAtEscapePoint, which hands the camera and audio listener over
 * to the queen. The chosen color string is stored with the save entry and replayed through
 * SaveManager_Load.
 */
using System.Collections;
using UnityEngine;

public class BottomFeedMushroom : InteractiveObject {

    /// <summary>
    /// Only moves from Normal to Purple or Yellow, and nothing in this class sets it back, so the
    /// first reactant used fixes the color.
    /// </summary>
    public State state = State.Normal;
    public enum State { Normal, Purple, Yellow };

    public static BottomFeedMushroom instance;
    /// <summary>
    /// tinted and purple mirror state. Both are false for Normal, tinted and purple are true for
    /// Purple, and tinted is true with purple false for Yellow.
    /// </summary>
    public bool tinted = false;
    public bool purple = false;
    public Renderer ren;

    /// <summary>
    /// Every tint is written to this material's _EMIColor property, both by the fade and by reload.
    /// </summary>
    private Material myMat;
    private Color yellow = new Color(0.85f, 0.85f, 0.3f);
    private Color purpleColor = new Color(0.545f, 0.313f, 0.933f);

    public Transform camPointQueen;
    public AudioListener playerListener;
    public AudioListener queenListener;

    /// <summary>
    /// Item uid for the yellow reactant; the purple reactant is matched through the inherited
    /// matchingUID.
    /// </summary>
    public string matchingUIDYellow = "ReactantYellow";

    void Start() {
        instance = this;
        // Renderer.material gives this renderer its own material instance, so tinting does not
        // change other objects that share the asset.
        myMat = ren.material;
    }

    public override void AttemptUseWithObject() {
        // With the purple reactant, state Normal walks over and pours, state Yellow refuses
        // because the colors would mix, and state Purple reports it is already done; the yellow
        // branch mirrors this.
        if (Inventory.selectedItem.uid == matchingUID) {
            if (state == State.Normal) {
                // The string names the method to run on arrival, so it must match
                // PlayerArivedToUsePurple exactly.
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
        } else if (gameObject.GetComponent<UselessItemText>()) {
            UselessItemText useless = gameObject.GetComponent<UselessItemText>();
            if (!useless.AtteptToDisplayFailureString()) {
                OnScreenMessages.ShowText(Strings.thatDoesntWork);
            }
        } else {
            OnScreenMessages.ShowText(Strings.thatDoesntWork);
        }
    }

    #region USE_PURPLE
    public IEnumerator PlayerArivedToUsePurple() {
        // show crouch anim
        AudioWrapper.PostEvent("Player_Crouch", Samus.instance.gameObject);
        Samus.instance.anim.CrossFade("PickUpCrouchMed");

        // wait until in crouch down position
        while (Samus.instance.anim["PickUpCrouchMed"].normalizedTime < 0.5f) {
            yield return null;
        }

        Samus.instance.anim["PickUpCrouchMed"].speed = 0f;
        AudioWrapper.PostEvent("E2_5_PourChemicalOnMushrooms", Samus.instance.gameObject);
        yield return new WaitForSeconds(2f);

        // resume the animation to stand back up
        Samus.instance.anim["PickUpCrouchMed"].speed = 1f;


        // The color fade runs alongside; this coroutine carries on without waiting for it.
        StartCoroutine(CrossFadeColor("Purple"));
        Inventory.Remove(matchingUID);

        // retreat away from the mushroom, trigger ending when player arrives at retreat point
        if (!Samus.facingLeft) {
            StartCoroutine(Samus.instance.JogToTargetAndCallBack(new Vector3(transform.position.x - 3f, transform.position.y, transform.position.z), 0.01f, true, this, "ArivedAtEscapePointPurple", null, null, true));
        } else {
            StartCoroutine(Samus.instance.JogToTargetAndCallBack(new Vector3(transform.position.x + 3f, transform.position.y, transform.position.z), 0.01f, true, this, "ArivedAtEscapePointPurple", null, null, true));
        }

        // State and flags are committed only here, after the item has been removed and the retreat
        // started.
        state = State.Purple;
        tinted = true;
        purple = true;
    }
    #endregion

    #region USE_YELLOW
    /// <summary>
    /// Same sequence as the purple pour, but it tints yellow, removes matchingUIDYellow and leads
    /// to ArivedAtEscapePointYellow.
    /// </summary>
    public IEnumerator PlayerArivedToUseYellow() {
        AudioWrapper.PostEvent("Player_Crouch", Samus.instance.gameObject);
        Samus.instance.anim.CrossFade("PickUpCrouchMed");

        // wait until in crouch down position
        while (Samus.instance.anim["PickUpCrouchMed"].normalizedTime < 0.5f) {
            yield return null;
        }

        Samus.instance.anim["PickUpCrouchMed"].speed = 0f;
        AudioWrapper.PostEvent("E2_5_PourChemicalOnMushrooms", Samus.instance.gameObject);
        yield return new WaitForSeconds(2f);

        // resume the animation to stand back up
        Samus.instance.anim["PickUpCrouchMed"].speed = 1f;


        StartCoroutine(CrossFadeColor("Yellow"));
        Inventory.Remove(matchingUIDYellow);

        // retreat away from the mushroom, trigger ending when player arrives at retreat point
        if (!Samus.facingLeft) {
            StartCoroutine(Samus.instance.JogToTargetAndCallBack(new Vector3(transform.position.x - 3f, transform.position.y, transform.position.z), 0.01f, true, this, "ArivedAtEscapePointYellow", null, null, true));
        } else {
            StartCoroutine(Samus.instance.JogToTargetAndCallBack(new Vector3(transform.position.x + 3f, transform.position.y, transform.position.z), 0.01f, true, this, "ArivedAtEscapePointYellow", null, null, true));
        }

        state = State.Yellow;
        tinted = true;
        purple = false;
    }
    #endregion

    #region ESCAPE_POINT


    /// <summary>
    /// Arrival callbacks for the retreat jog; each forwards the color string that the save entry
    /// and the queen feeder expect.
    /// </summary>
    void ArivedAtEscapePointYellow() {
        StartCoroutine(ArivedAtEscapePoint("Yellow"));
    }

    void ArivedAtEscapePointPurple() {
        StartCoroutine(ArivedAtEscapePoint("Purple"));
    }
    IEnumerator ArivedAtEscapePoint(string colorToTint) {
        // The color string is stored with the save entry and is the value SaveManager_Load
        // compares against on reload.
        SaveManager.AddGameObjectToSaveList(gameObject, colorToTint);
        yield return new WaitForSeconds(2f);
        FadeInOut.instance.FadeOut(1f);
        yield return new WaitForSeconds(1f);
        // Switches the active listener to the queen's, so audio is heard from there while the
        // camera is on the queen.
        playerListener.enabled = false;
        queenListener.enabled = true;
        Samus.instance.CameraTriggerEntered(camPointQueen.position, true, true, false);
        // Waits one frame so the new camera target is in place before SnapToTarget jumps the
        // camera to it.
        yield return null;
        PlayerCameraController.instance.SnapToTarget();
        yield return new WaitForSeconds(1f);
        FadeInOut.instance.FadeIn(1f);
        // Feed is called while the screen fades in, and the check below reads the queen's state
        // right after this call.
        QueenSlugFeeder.instance.Feed(colorToTint);
        // Only when the queen is still Normal does the scene return: after 11 seconds the
        // listeners, camera and player control are restored and the game is saved. Otherwise the
        // coroutine ends here with the queen listener active.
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

    #endregion
    /// <summary>
    /// Fades _EMIColor from white to the target color over about one second. MoveTowards steps
    /// lTime by deltaTime and clamps it at exactly 1, so the != 1f test ends the loop; at 60 fps
    /// that is about 60 frames.
    /// </summary>
    IEnumerator CrossFadeColor(string color) {
        float lTime = 0f;
        Color lerpColor = myMat.GetColor("_EMIColor");
        if (color == "Purple") {
            while (lTime != 1f) {
                lTime = Mathf.MoveTowards(lTime, 1f, Time.deltaTime);
                lerpColor = Color.Lerp(Color.white, purpleColor, lTime);
                myMat.SetColor("_EMIColor", lerpColor);
                yield return null;
            }
        } else {
            while (lTime != 1f) {
                lTime = Mathf.MoveTowards(lTime, 1f, Time.deltaTime);
                lerpColor = Color.Lerp(Color.white, yellow, lTime);
                myMat.SetColor("_EMIColor", lerpColor);
                yield return null;
            }
        }
    }

    public override IEnumerator Interact() {
        yield return null;
    }

    /// <summary>
    /// Restores a saved tint at once, without the fade. myMat is fetched again so this also works
    /// if Start has not yet run. Any arg other than Yellow or Purple leaves the mushroom Normal.
    /// </summary>
    public override void SaveManager_Load(string arg) {
        myMat = ren.material;
        if (arg == "Yellow") {
            state = State.Yellow;
            tinted = true;
            purple = false;
            myMat.SetColor("_EMIColor", yellow);
        }
        if (arg == "Purple") {
            state = State.Purple;
            tinted = true;
            purple = true;
            myMat.SetColor("_EMIColor", purpleColor);
        }
    }
}
