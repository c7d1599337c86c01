/*
 * Plays a one-time scripted scene after the player finishes climbing the ladder: a droid appears,
 * a conversation runs, the droid leaves, and a damaged bot stands up and is swapped for the
 * gameplay bot. When that bot spots the player, a second sequence slows and then freezes time,
 * writes unlock text, waits for the status-screen key, grants the semi-auto weapon and prompts one
 * shot. The bot's death then restores normal time, saves, and re-enables the top collider. The
 * droid material taken in PlayEvent is shared by the flash and shift coroutines.
 */
using UnityEngine;
using System.Collections;

public class LadderClimberSecurityRoom : LadderClimber {
    public bool hasSeenEvent;
    public Animation droid;
    public Animation damagedBot;
    public GameObject electricity;
    public GameObject gameplayBot;
    public SecurityDroid_Glitching glitchBotScript;
    /// <summary>
    /// Set only by DialogueEnd; PlayEvent polls it every frame to continue past the "Observation
    /// Room" conversation.
    /// </summary>
    bool hasSeenDialogue;
    public GameObject blocker;
    public GameObject mylight;

    public Renderer screenRen;
    public SkinnedMeshRenderer droidRen;
    /// <summary>
    /// Assigned in PlayEvent; FlashOnLanding and both shift coroutines write to it, so they depend
    /// on PlayEvent having run first.
    /// </summary>
    Material droidMat;
    public Texture2D droidSkin;

    void Awake() {
        // These two handlers start the unlock sequence and the closing sequence; nothing else in
        // this class starts them.
        glitchBotScript.OnPlayerSpottedDel += DroidSpottedPlayer;
        glitchBotScript.DeathDelegate += DroidDead;
    }

    public override void EndClimbEvent() {
        // The flag makes the scene play once per game; SaveManager_Load also sets it, so a loaded
        // game skips it.
        if(!hasSeenEvent) {
            hasSeenEvent = true;
            StartCoroutine(PlayEvent());
        }
    }

    IEnumerator PlayEvent() {
        Samus.facingLeft = false;

        // Reading Renderer.material gives this renderer its own material instance, so the skin and
        // glow changes stay on this droid.
        droidMat = droidRen.material;
        droidMat.SetTexture("_Skin", droidSkin);
        droidMat.SetFloat("_GlowAmount", 0);
        droidMat.SetFloat("_BlendAmount", 1);

        // Not awaited; the flashing runs alongside the droid's appearance.
        StartCoroutine(FlashOnLanding());

        SaveManager.AddGameObjectToSaveList(gameObject);
        Samus.state = Samus.State.NIS;
        droid.gameObject.SetActive(true);
        AudioWrapper.PostEvent("E2_3_Security_DroidAppear",droid.gameObject);
        // If the droid animation is not playing on activation, this loop exits at once.
        while(droid.isPlaying) { yield return null; }
        
        yield return new WaitForSeconds(1);
        DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("Observation Room"), this);
        // Blocks until DialogueEnd sets the flag after the conversation this object was passed to.
        while(!hasSeenDialogue) { yield return null; }
        droid.Play("SecurityRoom_Exit");
        AudioWrapper.PostEvent("E2_3_Security_DroidExit",droid.gameObject);
        yield return new WaitForSeconds(1);
        screenRen.material.SetFloat("_multiplier",1);
        mylight.SetActive(true);
        electricity.SetActive(true);
        damagedBot.Play();
        AudioWrapper.PostEvent("E2_3_Security_GlitchBotStandUp",droid.gameObject);
        while(damagedBot.isPlaying) { yield return null; }
        Destroy(damagedBot.gameObject);
        // The gameplay bot is activated before the droid is destroyed, so the swap happens in the
        // same frame.
        gameplayBot.SetActive(true);
        Destroy(droid.gameObject);

        Samus.state = Samus.State.Idle;
        // Registered at the start and again here, once the scene has finished.
        SaveManager.AddGameObjectToSaveList(gameObject);
	}

    void DialogueEnd() {
        hasSeenDialogue = true;
    }

    void DroidSpottedPlayer() {
        StartCoroutine(StartUnlockEvent());
    }

    IEnumerator StartUnlockEvent() {
        // The player stays in the NIS state through the unlock, status screen and tutorial until
        // FinishNIS sets IdleWithWeapon.
        Samus.state = Samus.State.NIS;
        Samus.instance.anim.CrossFade("Idle");
        Samus.instance.DrawBlasterIfNeeded();
        StartCoroutine(Samus.instance.UnlockWeaponCoroutine());
        Destroy(blocker);

        yield return new WaitForSeconds(0.3f);
        AudioWrapper.PostEvent("E2_3_Security_SlowDownTime",gameObject);
        // Time.deltaTime is scaled, so each step shrinks as time slows; at 60 fps and timeScale 1
        // the first step is about 0.0167. MoveTowards returns the target exactly once within one
        // step, so the exact comparison ends the loop.
        while(Time.timeScale != 0.3f) {
            Time.timeScale = Mathf.MoveTowards(Time.timeScale,0.3f,Time.deltaTime);
            yield return null;
        }

        // Real time is used because scaled waits stretch out at reduced timeScale; this holds 1.5
        // real seconds.
        float derp = Time.realtimeSinceStartup;
        
        while(derp + 1.5f > Time.realtimeSinceStartup) {
            yield return null;
        }
        
        AudioWrapper.PostEvent("E2_3_Security_FreezeTime",gameObject);
        // A fixed 0.05 per frame takes 0.3 to 0.01 in six frames: 0.25, 0.2, 0.15, 0.1, 0.05,
        // 0.01.
        while(Time.timeScale != 0.01f) {
            Time.timeScale = Mathf.MoveTowards(Time.timeScale,0.01f,0.05f);
            yield return null;
        }

        // At timeScale 0, WaitForSeconds would never finish, which is why the waits below compare
        // against realtimeSinceStartup.
        Time.timeScale = 0;


        // One start time for all four lines: they appear at 0, 1, 2 and 3 real seconds, and the
        // last loop ends at 4.
        float t = Time.realtimeSinceStartup;

        BlurryTextWriter.instance.WriteLine(1,Strings.Unlocks_Gun1,false);
        while(t + 1 > Time.realtimeSinceStartup) {
            yield return null;
        }
        BlurryTextWriter.instance.WriteLine(2,Strings.Unlocks_Gun2,false);
        while(t + 2 > Time.realtimeSinceStartup) {
            yield return null;
        }
        BlurryTextWriter.instance.WriteLine(3,Strings.Unlocks_Gun3,false);
        while(t + 3 > Time.realtimeSinceStartup) {
            yield return null;
        }
        BlurryTextWriter.instance.WriteLine(4,Strings.Unlocks_Gun4,false);
        while(t + 4 > Time.realtimeSinceStartup) {
            yield return null;
        }

        // No timeout; the sequence stays frozen until the status-screen key is pressed.
        while(!Inputs.GetKeyDown(Inputs.keyStatusScreen)) {
            yield return null;
        }

        BlurryTextWriter.instance.Clear();
        Samus.instance.EnableStatusScreen();
        // Continues in CallBackFromStatusScreen once the activate sequence calls back.
        StartCoroutine(StatusScreen.instance.PlayActivateSequence("SemiAuto",CallBackFromStatusScreen));
    }

    void CallBackFromStatusScreen() {
        UserData.hasSemiAuto = true;
        Samus.instance.SetBlasterMat();
        StartCoroutine(ExitStatusScreen());
    }

    IEnumerator ExitStatusScreen() {
        // Time is held at 0.01 while the tutorial messages wait for the fire input.
        Time.timeScale = 0.01f;
        Samus.instance.firingWeapon = false;
        glitchBotScript.energy = 1.5f;
        
        TutorialMessages.DisplayMessage(Strings.SemiAutoTutorial1,null,true);
        TutorialMessages.DisplayMessage(Strings.SemiAutoTutorial2,null,true);

        while(!Inputs.DidPressFire()) {
            yield return null;
        }
        StartCoroutine(Samus.instance.FireWeapon());

        TutorialMessages.Disable();

        AudioWrapper.PostEvent("E2_3_Security_ResumeTime",gameObject);
        // With a step of 0.2, time goes from 0.01 to 0.2 in a single frame and stays there until
        // FinishNIS.
        while(Time.timeScale != 0.2f) {
            Time.timeScale = Mathf.MoveTowards(Time.timeScale,0.2f,0.2f);
            yield return null;
        }
    }

    void DroidDead() {
        StartCoroutine(FinishNIS());
    }

    IEnumerator FinishNIS() {
        // From 0.2 at 0.2 per frame, time reaches 1 in about four frames.
        while(Time.timeScale != 1) {
            Time.timeScale = Mathf.MoveTowards(Time.timeScale,1,0.2f);
            yield return null;
        }
        
        Samus.state = Samus.State.IdleWithWeapon;
        SaveManager.AddGameObjectToSaveList(gameObject);
        SaveManager.Save();
        // Time is back at 1 here, so this is three normal seconds.
        yield return new WaitForSeconds(3);
        topCollider.gameObject.SetActive(true);
    }

    public override void SaveManager_Load() {
        // Applies the finished state directly: with both flags set, EndClimbEvent does nothing,
        // and the blocker and both bots are removed.
        hasSeenDialogue = true;
        Destroy(blocker);
        hasSeenEvent = true;
        Destroy(damagedBot.gameObject);
        Destroy(gameplayBot);
        topCollider.gameObject.SetActive(true);
    }

    void DomDroid_Shift_M() {
        AudioWrapper.PostEvent("DomDroid_ShiftSkin",droid.gameObject);
        StartCoroutine(_DomDroid_Shift_M());
    }

    void DomDroid_Shift_D() {
        AudioWrapper.PostEvent("DomDroid_ShiftSkin",droid.gameObject);
        StartCoroutine(_DomDroid_Shift_D());
    }

    /// <summary>
    /// Glow and blend rise together from 0 to 1 at 3 per scaled second, then glow alone falls,
    /// leaving blend at 1. The dialogue system is disabled for the duration.
    /// </summary>
    IEnumerator _DomDroid_Shift_M() {
        float derp = 0;
        DialogueSystem.main.enabled = false;

        while(derp != 1) {
            droidMat.SetFloat("_GlowAmount",derp);
            droidMat.SetFloat("_BlendAmount",derp);
            derp = Mathf.MoveTowards(derp,1,Time.deltaTime*3);
            yield return null;
        }

        while(derp != 0) {
            droidMat.SetFloat("_GlowAmount",derp);
            derp = Mathf.MoveTowards(derp,0,Time.deltaTime*3);
            yield return null;
        }

        DialogueSystem.main.enabled = true;
    }

    /// <summary>
    /// Glow rises alone, then glow and blend fall together, reversing _DomDroid_Shift_M.
    /// </summary>
    IEnumerator _DomDroid_Shift_D() {
        DialogueSystem.main.enabled = false;
        float derp = 0;
        while(derp != 1) {
            droidMat.SetFloat("_GlowAmount",derp);
            derp = Mathf.MoveTowards(derp,1,Time.deltaTime*3);
            yield return null;
        }

        while(derp != 0) {
            droidMat.SetFloat("_GlowAmount",derp);
            droidMat.SetFloat("_BlendAmount",derp);
            derp = Mathf.MoveTowards(derp,0,Time.deltaTime*3);
            yield return null;
        }
        // The loops write before they step, so the final 0 is never written inside them; these
        // lines set it.
        droidMat.SetFloat("_GlowAmount",0);
        droidMat.SetFloat("_BlendAmount",0);
        yield return new WaitForSeconds(0.2f);
        DialogueSystem.main.enabled = true;
    }

    /// <summary>
    /// Glow holds at 1 for 0.2 s, then alternates between 0.1 and 1 every 0.05 s, six pairs over
    /// 0.6 s, then fades from 1 to 0 at 1 per scaled second.
    /// </summary>
    IEnumerator FlashOnLanding() {
        droidMat.SetFloat("_BlendAmount",1);
        droidMat.SetFloat("_GlowAmount",1);
        yield return new WaitForSeconds(0.2f);
        droidMat.SetFloat("_GlowAmount",0.1f);
        yield return new WaitForSeconds(0.05f);
        droidMat.SetFloat("_GlowAmount",1);
        yield return new WaitForSeconds(0.05f);
        droidMat.SetFloat("_GlowAmount",0.1f);
        yield return new WaitForSeconds(0.05f);
        droidMat.SetFloat("_GlowAmount",1);
        yield return new WaitForSeconds(0.05f);
        droidMat.SetFloat("_GlowAmount",0.1f);
        yield return new WaitForSeconds(0.05f);
        droidMat.SetFloat("_GlowAmount",1);
        yield return new WaitForSeconds(0.05f);
        droidMat.SetFloat("_GlowAmount",0.1f);
        yield return new WaitForSeconds(0.05f);
        droidMat.SetFloat("_GlowAmount",1);
        yield return new WaitForSeconds(0.05f);
        droidMat.SetFloat("_GlowAmount",0.1f);
        yield return new WaitForSeconds(0.05f);
        droidMat.SetFloat("_GlowAmount",1);
        yield return new WaitForSeconds(0.05f);
        droidMat.SetFloat("_GlowAmount",0.1f);
        yield return new WaitForSeconds(0.05f);
        droidMat.SetFloat("_GlowAmount",1);
        yield return new WaitForSeconds(0.05f);

        float d = 1;
        while(d != 0) {
            d = Mathf.MoveTowards(d,0,Time.deltaTime);
            droidMat.SetFloat("_GlowAmount",d);
            yield return null;
        }


    }
}
