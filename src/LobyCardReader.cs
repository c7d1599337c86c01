/*
 * Runs a one-time card-reader interaction. Interact plays the two-part use animation, consumes the
 * matching inventory item, registers the object for saving and starts PlayVideo without waiting
 * for it, so the screen sequence runs alongside the rest of Interact and is not cut short when
 * Interact ends. PlayVideo adds an audio source to the screen and steps through a fixed timeline
 * of shader property and texture changes on the screen's material, which Start caches once.
 * SaveManager_Load rebuilds the used state by destroying the listed objects and then the reader
 * itself.
 */
using UnityEngine;
using System.Collections;

public class LobyCardReader : InteractiveObject
{
    #region Members

    #region Public
    /// <summary>
    /// Set on the screen as the last step of PlayVideo, so it is the texture left showing once the
    /// sequence ends.
    /// </summary>
    public Texture2D bgTex;
    /// <summary>
    /// First texture PlayVideo puts on the screen, at the very start of the timeline.
    /// </summary>
    public Texture2D logoTex;
    /// <summary>
    /// Second texture of the timeline, swapped in after the first long run of flickers.
    /// </summary>
    public Texture2D teamTex;
    /// <summary>
    /// Third texture of the timeline, swapped in before the longest run of flickers and the final
    /// flashes.
    /// </summary>
    public Texture2D droidTex;
    /// <summary>
    /// Renderer whose material is driven by PlayVideo; its GameObject also receives the AudioSource
    /// that PlayVideo creates, so it must be assigned before Start runs.
    /// </summary>
    public Renderer screenRen;
    /// <summary>
    /// Any value assigned in the inspector is replaced in Start by the renderer's own material
    /// instance, so the property writes in PlayVideo affect only this renderer.
    /// </summary>
    public Material screenMat;
    public AudioClip clip;
    /// <summary>
    /// Objects removed once the use animation finishes, and removed again by SaveManager_Load on
    /// load.
    /// </summary>
    public GameObject[] stuffToDestroy;
    #endregion
    #region Private
    /// <summary>
    /// Holds the AudioSource created by the latest PlayVideo call; each call adds a new component
    /// instead of reusing an earlier one.
    /// </summary>
    AudioSource mySource;
    #endregion

    #endregion

    void Start()
    {
        // Caching the material once means every SetFloat and SetTexture in PlayVideo writes to the
        // same per-renderer instance.
        screenMat = screenRen.material;
    }

    #region Interactive Object
    public override IEnumerator Interact()
    {
        // Waits for the first half of the use animation to finish before any sound or screen
        // change starts.
        yield return StartCoroutine(TurnAndPlayUseAnimPart1());

        AudioWrapper.PostEvent("E2_3_TourBegins", gameObject);
        // Half-second gap between the audio event and the first screen change.
        yield return new WaitForSeconds(0.5f);

        // Started without yield return, so the long screen timeline runs in parallel and Interact
        // moves straight on to consuming the item.
        StartCoroutine(PlayVideo());

        // The item is removed and the object is queued for saving before the second animation
        // half, so both take effect even while that animation is still playing.
        Inventory.Remove(matchingUID);
        SaveManager.AddGameObjectToSaveList(gameObject);

        yield return StartCoroutine(TurnAndPlayUseAnimPart2());

        // The implicit bool check skips entries that are unassigned or have already been
        // destroyed.
        foreach (GameObject g in stuffToDestroy)
        {
            if (g)
                Destroy(g);
        }

        // Hands control back to the player: clears the NIS transfer flag, returns the player to
        // Idle and releases the camera trigger. This depends only on the second animation half
        // finishing and not on how far PlayVideo has got.
        Samus.instance.transferToNIS = false;
        Samus.state = Samus.State.Idle;
        Samus.instance.CameraTriggerExited();
    }

    IEnumerator PlayVideo()
    {
        Debug.Log("Hello");

        // The new AudioSource uses Linear rolloff, so it plays at the full 0.7 volume up to 7
        // units and fades to silence at 12. For example, at 9.5 units the factor is (12 − 9.5) /
        // (12 − 7) = 0.5, which gives about 0.35.
        mySource = screenRen.gameObject.AddComponent<AudioSource>();

        mySource.clip = clip;
        mySource.volume = 0.7f;
        mySource.rolloffMode = AudioRolloffMode.Linear;
        mySource.minDistance = 7;
        mySource.maxDistance = 12;
        mySource.Play();

        // From here the timeline repeats one "pulse": _Intensity goes to 0.5 for 0.05 s and back
        // to 0, followed by a gap of 0.1 s to 2 s. The gaps set the rhythm of the flicker.
        screenMat.SetTexture("_MainTex", logoTex);
        yield return new WaitForSeconds(0.3f);

        // The first pulse fires 0.3 s after the logo appears, and the next gap is 1.3 s.
        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(1.3f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.1f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.9f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.3f);

        // This pulse also raises _VertIntensity and clears it in the same step, so that effect
        // lasts only the 0.05 s of the pulse. The following _ColorIntensity pulse works the same
        // way.
        screenMat.SetFloat("_VertIntensity", 0.5f);
        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        screenMat.SetFloat("_VertIntensity", 0);
        yield return new WaitForSeconds(0.1f);

        screenMat.SetFloat("_ColorIntensity", 0.5f);
        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_ColorIntensity", 0);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(2);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.1f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.3f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.8f);
        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.1f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.5f);

        screenMat.SetFloat("_VertIntensity", 0.5f);
        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_VertIntensity", 0);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.3f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.1f);
        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        // The two writes have no yield between them, so only the final 1 is in effect during the
        // next wait. The screen is held at full intensity going into the texture swap.
        screenMat.SetFloat("_Intensity", 1f);
        yield return new WaitForSeconds(0.3f);

        // The swap to teamTex happens while _Intensity is held at 1, and intensity drops to 0
        // after another 0.3 s. The droidTex and bgTex swaps use the same hold, swap and release
        // pattern.
        screenMat.SetTexture("_MainTex", teamTex);
        yield return new WaitForSeconds(0.3f);

        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.3f);

        screenMat.SetFloat("_VertIntensity", 0.5f);
        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_VertIntensity", 0);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.3f);

        screenMat.SetFloat("_ColorIntensity", 0.5f);
        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        screenMat.SetFloat("_ColorIntensity", 0);
        yield return new WaitForSeconds(0.1f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(1.3f);

        screenMat.SetFloat("_VertIntensity", 0.5f);
        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_VertIntensity", 0);
        screenMat.SetFloat("_Intensity", 0);

        yield return new WaitForSeconds(0.3f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.1f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(1.3f);

        // Unlike the single-property pulses, _ColorIntensity and _VertIntensity are set here and
        // stay at 0.5 through the next few _Intensity pulses until both are cleared together
        // further down.
        screenMat.SetFloat("_ColorIntensity", 0.5f);
        screenMat.SetFloat("_VertIntensity", 0.5f);
        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.3f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.1f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        // After both effects are cleared, _Intensity is written 0 and then 0.5 with no yield, so
        // it never drops. The result is one 0.1 s pulse: the first 0.05 s with the extra effects
        // and the second 0.05 s without them.
        screenMat.SetFloat("_VertIntensity", 0);
        screenMat.SetFloat("_ColorIntensity", 0);
        screenMat.SetFloat("_Intensity", 0);
        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(1.1f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(1.3f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.3f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.1f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        // As before the teamTex swap, only the final value 1 is in effect after these two writes.
        screenMat.SetFloat("_Intensity", 1f);
        yield return new WaitForSeconds(0.3f);

        // The droidTex swap happens under the same full-intensity hold as the previous texture.
        screenMat.SetTexture("_MainTex", droidTex);
        yield return new WaitForSeconds(0.3f);

        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.3f);

        screenMat.SetFloat("_VertIntensity", 0.5f);
        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_VertIntensity", 0);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.3f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.1f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.3f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.3f);

        // _ColorIntensity is raised here and _VertIntensity one step later. Both stay at 0.5
        // through the long run of pulses below until they are cleared together.
        screenMat.SetFloat("_ColorIntensity", 0.5f);
        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.1f);

        screenMat.SetFloat("_VertIntensity", 0.5f);
        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.3f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.3f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.1f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.3f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.3f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.1f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.3f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_VertIntensity", 0);
        screenMat.SetFloat("_ColorIntensity", 0);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.3f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.1f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.3f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.3f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.1f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.3f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.1f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.3f);

        screenMat.SetFloat("_VertIntensity", 0.5f);
        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_VertIntensity", 0);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.3f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.2f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);

        yield return new WaitForSeconds(0.1f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.1f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.2f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        // _ColorIntensity and full _Intensity are held together for 0.6 s, a steady flash much
        // longer than the 0.05 s pulses, and then both drop to 0.
        screenMat.SetFloat("_ColorIntensity", 0.5f);
        screenMat.SetFloat("_Intensity", 1f);
        yield return new WaitForSeconds(0.6f);

        screenMat.SetFloat("_Intensity", 0f);
        screenMat.SetFloat("_ColorIntensity", 0);
        yield return new WaitForSeconds(0.1f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.3f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.1f);

        screenMat.SetFloat("_VertIntensity", 0.5f);
        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_VertIntensity", 0);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(1.3f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.3f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        // Two waits in a row give one combined gap of 1.1 + 0.3 = 1.4 s.
        yield return new WaitForSeconds(1.1f);
        yield return new WaitForSeconds(0.3f);
        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.1f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(1.3f);
        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);

        yield return new WaitForSeconds(0.3f);

        screenMat.SetFloat("_ColorIntensity", 0.5f);
        screenMat.SetFloat("_Intensity", 1f);
        yield return new WaitForSeconds(0.6f);

        // _Intensity goes to 0 and then 0.5 with no yield between, so the 0.6 s colour flash runs
        // straight into a 0.05 s pulse at 0.5 without a dark frame.
        screenMat.SetFloat("_Intensity", 0f);
        screenMat.SetFloat("_ColorIntensity", 0);
        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(1.3f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);
        yield return new WaitForSeconds(0.3f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.05f);
        screenMat.SetFloat("_Intensity", 0);

        yield return new WaitForSeconds(0.8f);

        // Final flash: _ColorIntensity stays at 0.5 while _Intensity steps 1 → 0.8 → 1 → 0.5 → 1.
        // This takes 1 + 0.2 + 0.3 + 0.03 + 1 = 2.53 s.
        screenMat.SetFloat("_ColorIntensity", 0.5f);
        screenMat.SetFloat("_Intensity", 1f);
        yield return new WaitForSeconds(1);

        screenMat.SetFloat("_Intensity", 0.8f);
        yield return new WaitForSeconds(0.2f);

        screenMat.SetFloat("_Intensity", 1);
        yield return new WaitForSeconds(0.3f);

        screenMat.SetFloat("_Intensity", 0.5f);
        yield return new WaitForSeconds(0.03f);

        screenMat.SetFloat("_Intensity", 1);
        yield return new WaitForSeconds(1f);

        // The colour effect is cleared and _Intensity is left at 1, with no yield between the two
        // _Intensity writes, for the last texture swap.
        screenMat.SetFloat("_Intensity", 0);
        screenMat.SetFloat("_ColorIntensity", 0);
        screenMat.SetFloat("_Intensity", 1f);
        yield return new WaitForSeconds(0.3f);

        // bgTex stays on the screen once the final write returns _Intensity to 0. The AudioSource
        // is left on the screen object.
        screenMat.SetTexture("_MainTex", bgTex);
        yield return new WaitForSeconds(0.3f);

        screenMat.SetFloat("_Intensity", 0);
    }
    #endregion

    /// <summary>
    /// Puts the scene straight into the post-use state without replaying anything: first the listed
    /// objects are destroyed, then the reader's own GameObject.
    /// </summary>
    public override void SaveManager_Load()
    {
        foreach (GameObject g in stuffToDestroy)
        {
            Destroy(g);
        }

        Destroy(gameObject);
    }

}
