/*
 * Runs a scripted scene. A trigger message starts TriggerEntered, which walks the player to the
 * platform and slams the door on the way. PlayerArivedAtPlatform then drives the droid, two
 * conversations and a screen glitch, and PlayPart2 slows time until the player opens the status
 * screen. CallBackFromStatusScreen then restores time and makes wiFiConnection usable. PlayPart3
 * is public: it removes the console, blows up the droid, reopens the doors and hands control back.
 * The dialogFinished and dialogue2Finished flags, set from callbacks, gate the waits. The
 * HurtClip* animation names exist only between PlayerArivedAtPlatform and the end of PlayPart3.
 */
using UnityEngine;
using System.Collections;

public class NIS_Evaluator : SavableObject {
	
	/// <summary>
	/// ReverseScreenFuckup enables and highlights this point, PlayPart3 disables it and later
	/// destroys its GameObject, and SaveManager_Load destroys it outright.
	/// </summary>
	public DataPoint wiFiConnection;
	
	/// <summary>
	/// Target of the scripted walk; ShouldCloseDoor also measures the player's distance to it to
	/// time the door slam.
	/// </summary>
	public Transform platformPoint;
	public GameObject lightCone;
	public Renderer lightRenderer;
	public Light evaluatorLight;
	public Light evaluatorLight2;
	
	public GameObject afterDPs;
	
	// our clips for when the boss is hurt
	public AnimationClip clipStart,clipIdle,clipHack,clipEnd;
	
	public Animation droid;
	public Animation crane;
	public Animation computerAnim;
	
	/// <summary>
	/// Activated when the droid starts hacking and destroyed in PlayPart3.
	/// </summary>
	public GameObject[] computerStuffs;
	
	/// <summary>
	/// Its vertIntensity and colorIntensity are pushed to -500 and -5 by the glitch coroutines and
	/// brought back to 0 by the Remove coroutines.
	/// </summary>
	public GlitchScreenEffect glitchScript;
	public Material evalMat;
	
	public Light platformLight1,platformLight2;
	public Material blueLight;
	public AudioClip doorShut,doorOpen,slowDownSound;
	public GameObject doorSound;
	
	public AudioSource switchOnSource;
	
	public AudioClip sparkSound,firstFuckySound,secondFuckySound;
	
	/// <summary>
	/// Activated at the end of PlayPart3, or on load only when UserData.canShoot is false.
	/// </summary>
	public GameObject[] triggersToEnable;
	
	public AudioSource merp;
	
	public TextMesh line1,line2,line3,line4,line5,line6,line7,line8,line9,line10;
	public AudioSource music;
	public AudioSource drippingNoise;
	
	public GameObject blurryText;
	
	
	/// <summary>
	/// Set by DialogueEnd and by Dialogue2Finished or DialoguePanic; PlayerArivedAtPlatform polls
	/// each flag to resume after the matching conversation. Neither flag is ever cleared, so each
	/// wait can only work once.
	/// </summary>
	bool dialogFinished,dialogue2Finished;
	
	public void Awake () {
		// add points
		UserData.AddMeaningfulPoint();
		// Starts evalMat at full modulation; FlickerOffEvaluator is the code that drives this
		// value down to 0.
		evalMat.SetFloat("_Modulator",1f);
	}
	
	
	//-------------------------------------- SEQUENCE BEGINNING
	
	// callback for shouldfirenow
	bool ShouldCloseDoor () { 
		// Passed to WalkToTargetAndCallBack as its fire-now test. It returns true at most once:
		// the first time the player is within 1 unit of platformPoint. coroutineGuard is never
		// reset, so CloseDoor can start only once.
		if (Vector3.Distance(Samus.instance.myTransform.position,platformPoint.position) < 1f && !coroutineGuard) {
			coroutineGuard = true;
			return true;
		}
		return false;
	}
	// callback for callback
	void CloseDoorDelegate () {
		StartCoroutine(CloseDoor());
	}
	
	IEnumerator TriggerEntered () {
		// The walk is issued only after the state has really become NIS. It is given this
		// component and the name PlayerArivedAtPlatform to run on arrival.
		enabled = true;
		Samus.instance.transferToNIS = true;
		while (Samus.state != Samus.State.NIS) yield return null;
		
		// walk to a point in the doorway
		StartCoroutine(Samus.instance.WalkToTargetAndCallBack(platformPoint.position,0f,true,this,"PlayerArivedAtPlatform",ShouldCloseDoor,CloseDoorDelegate,false));
	}
	
	/// <summary>
	/// The four boss clips are registered under the HurtClip* names first, so PlayHurtAnim,
	/// ReverseScreenFuckup and PlayPart3 can play them by name.
	/// </summary>
	IEnumerator PlayerArivedAtPlatform () {
		
		// set samus' hurt clip to the boss one
		Samus.instance.anim.AddClip(clipStart,"HurtClipStart");
		Samus.instance.anim.AddClip(clipIdle,"HurtClipIdle");
		Samus.instance.anim.AddClip(clipHack,"HurtClipHack");
		Samus.instance.anim.AddClip(clipEnd,"HurtClipEnd");
		
		// Both run alongside the 2 second wait below rather than before it.
		StartCoroutine(PlayStartleAnim());
		StartCoroutine(BrightenPlatformLights());
		
		yield return new WaitForSeconds(2f);
		
		// droid and other stuff appear, our lights come on
		// play some powerup sound
		AudioWrapper.PostEvent("Area1_EvaluatorSwitchOn",gameObject);
		if (AudioWrapper.notUsingWwise) switchOnSource.Play();
		
		lightCone.SetActive(true);
		lightRenderer.material.SetFloat("_Modulator",2f);
		evaluatorLight.enabled = true;
		evaluatorLight2.enabled = true;
		if (AudioWrapper.notUsingWwise) audio.Play();
		
		yield return new WaitForSeconds(0.5f);
		// After 2.5 s the first conversation starts with no explicit callback. The wait ends only
		// when DialogueEnd sets dialogFinished.
		droid.gameObject.SetActive(true);
		
		yield return new WaitForSeconds(2.5f);
		
		// he says some dialogue
		DialogueSystem.main.EnableWithNoAudio(ConversationBuilder.BuildConversationWithName("Evaluation 1_1"),this);
		while (!dialogFinished) yield return null;
		
		
		// lights turn off, droid hops down and inspects the machine
		evaluatorLight2.enabled = false;
		evaluatorLight.enabled = false;
		lightCone.SetActive(false);
		lightRenderer.material.SetFloat("_Modulator",0f);
		yield return new WaitForSeconds(0.2f);
		
		
		AudioWrapper.PostEvent("Area1_EvaluatorHopsDownToConsole",gameObject);
		// The hack loop starts only once the drop animation has stopped playing.
		droid.Play("DropToComp");
		while (droid.IsPlaying("DropToComp")) yield return null;
		droid.Play("Hack");
		
		// more dialogue, say our dp is activating his behavior
		foreach (GameObject g in computerStuffs) {
			g.SetActive(true);
		}
		// Dialogue2Finished is the end callback here. DialoguePanic can also release this wait
		// after closing the dialogue early.
		DialogueSystem.main.EnableWithNoAudio(ConversationBuilder.BuildConversationWithName("Evaluation 1_2"),this,Dialogue2Finished);
		while (!dialogue2Finished) yield return null;
		
		// EXPLODE
		AudioWrapper.PostEvent("Area1_EvaluatorScrewUpScreen",gameObject);
		// Five seconds after the ASCII effect starts, both glitch ramps begin, and PlayPart2
		// starts one second after them.
		Ascii.instance.Enable(null,null,0.4f);
		
		// wait 5 seconds
		yield return new WaitForSeconds(5f);
		
		// then EXPLODE AGAIN
		StartCoroutine(EvaluatorAsciiGlitch());
		StartCoroutine(EvaluatorAsciiColorGlitch());
		yield return new WaitForSeconds(1f);
		StartCoroutine(PlayPart2());
	}
	
	/// <summary>
	/// Starts the hurt animation, then after 1.5 s closes the dialogue and sets dialogue2Finished
	/// itself, the same as the normal callback.
	/// </summary>
	IEnumerator DialoguePanic () {
		StartCoroutine(PlayHurtAnim());
		yield return new WaitForSeconds(1.5f);
		DialogueSystem.main.ExitImmediately();
		dialogue2Finished = true;
	}
	
	
	void Dialogue2Finished () {
		dialogue2Finished = true;
	}
	
	/// <summary>
	/// Needs the HurtClip* clips added in PlayerArivedAtPlatform; it holds the idle clip once the
	/// start clip stops.
	/// </summary>
	IEnumerator PlayHurtAnim () {
		Samus.instance.anim.CrossFade("HurtClipStart",0.2f);
		while (Samus.instance.anim.IsPlaying("HurtClipStart")) yield return null;
		Samus.instance.anim.Play("HurtClipIdle");
	}
	
	/// <summary>
	/// MoveTowards returns the target exactly once it is within one step, so the != test ends.
	/// Example: from 0 with a 0.02 s frame the value moves 6 per frame, about 84 frames. deltaTime
	/// is scaled, so the ramp also slows when PlayPart2 slows time.
	/// </summary>
	IEnumerator EvaluatorAsciiGlitch () {
		while (glitchScript.vertIntensity != -500f) {
			glitchScript.vertIntensity = Mathf.MoveTowards(glitchScript.vertIntensity,-500f,Time.deltaTime * 300f);
			yield return null;
		}
	}
	
	/// <summary>
	/// Same pattern toward -5 at 2 per second, which is 2.5 s from 0 at full time.
	/// </summary>
	IEnumerator EvaluatorAsciiColorGlitch () {
		while (glitchScript.colorIntensity != -5f) {
			glitchScript.colorIntensity = Mathf.MoveTowards(glitchScript.colorIntensity,-5f,Time.deltaTime * 2f);
			yield return null;
		}
	}
	
	IEnumerator PlayStartleAnim () {
		Samus.instance.anim.Play("EvaluatorStart");
		while (Samus.instance.anim.IsPlaying("EvaluatorStart")) yield return null;
	}
	
	
	/// <summary>
	/// The fallback fade takes music to 0 at 1 per second and the dripping loop at 2 per second;
	/// the loop's exit depends on the music volume alone.
	/// </summary>
	IEnumerator CloseDoor () {
		AudioWrapper.PostEvent("Area1_EvaluatorShutDoorLockingPlayerIn",doorSound);
		
		// door slams
		AudioWrapper.SetState("Area1_Ambience","evaluator");
		Music_Bus.instance.SetVolume(0f,1f,0f);
		if (AudioWrapper.notUsingWwise) {
			doorSound.audio.Stop();
			doorSound.audio.clip = doorShut;
			doorSound.audio.Play();
		}
		
		// move our volume
		yield return new WaitForSeconds(0.2f);
		if (AudioWrapper.notUsingWwise) {
			while (music.volume != 0f) {
				music.volume = Mathf.MoveTowards(music.volume,0f,Time.deltaTime * 1f);
				drippingNoise.volume = Mathf.MoveTowards(drippingNoise.volume,0f,2f*Time.deltaTime);
				yield return null;
			}
		}
		else yield return new WaitForSeconds(0.5f);
	}
	
	
	/// <summary>
	/// Time.deltaTime shrinks with timeScale, so each step gets smaller as time slows, yet
	/// MoveTowards still lands exactly on 0.01. At 60 fps the scale is multiplied by about 0.95 per
	/// frame, reaching 0.01 in roughly 90 frames. The fallback pitches follow the same ramp.
	/// </summary>
	IEnumerator PlayPart2 () {
		
		AudioWrapper.PostEvent("Area1_EvaluatorSlowDownTime",gameObject);
		if (AudioWrapper.notUsingWwise) {
			doorSound.audio.clip = slowDownSound;
			doorSound.audio.Play();
		}
		
		while (Time.timeScale != 0.01f) {
			
			Time.timeScale = Mathf.MoveTowards(Time.timeScale,0.01f,3f*Time.deltaTime);
			if (AudioWrapper.notUsingWwise) {
				audio.pitch = Mathf.MoveTowards(audio.pitch,0.01f,3f*Time.deltaTime);
				merp.pitch = Mathf.MoveTowards(merp.pitch,0.01f,3f*Time.deltaTime);
			}
			
			yield return null;
		}
		
		// Five warning lines go into BlurryTextWriter rows 1 to 5, one at a time, with
		// TimeGauge.Gauge pauses between them while time is slowed.
		BlurryTextWriter.instance.WriteLine(1, Strings.IntrusionDetected, false, true);
		yield return new WaitForSeconds(TimeGauge.Gauge(1f));
		
		BlurryTextWriter.instance.WriteLine(2, "...", false);
		yield return new WaitForSeconds(TimeGauge.Gauge(1f));
		
		BlurryTextWriter.instance.WriteLine(3, Strings.UserDeathImminent, false);
		yield return new WaitForSeconds(TimeGauge.Gauge(1f));
		
		BlurryTextWriter.instance.WriteLine(4, Strings.NetworkSuiteRequired, false);
		yield return new WaitForSeconds(TimeGauge.Gauge(2f));
		
		BlurryTextWriter.instance.WriteLine(5, Strings.StatusScreenUpdated, false);
		yield return new WaitForSeconds(TimeGauge.Gauge(2f));
		
		// wait until we press the status screen key
		while (!Inputs.GetKeyDown(Inputs.keyStatusScreen)) yield return null;
		Samus.instance.EnableStatusScreen();
		
		BlurryTextWriter.instance.Clear();
		
		// CallBackFromStatusScreen is the completion callback; it is what restores normal time.
		StartCoroutine(StatusScreen.instance.PlayActivateSequence("Network",CallBackFromStatusScreen));
	}
	
	/// <summary>
	/// Time is set back to 1 before ReverseScreenFuckup starts, because its WaitForSeconds counts
	/// scaled time and would crawl at 0.01.
	/// </summary>
	void CallBackFromStatusScreen () {
		
		TutorialMessages.Disable();
		
		UserData.canWiFi = true;
		BlurryTextWriter.instance.Clear();
		AudioWrapper.PostEvent("Area1_EvaluatorFixScreenReturnTimeToNormal",gameObject);
		if (AudioWrapper.notUsingWwise) {
			audio.pitch = 1f;
			merp.pitch = 1f;
			audio.Stop();
		}
		Time.timeScale = 1f;
		
		
		StartCoroutine(ReverseScreenFuckup());
	}

	/// <summary>
	/// From -500 and -5, the two ramps take 1 s and 0.5 s at full time, so both have reached 0 by
	/// the end of the 1 s wait.
	/// </summary>
	IEnumerator ReverseScreenFuckup () {
		StartCoroutine(RemoveAsciiDistortion());
		StartCoroutine(RemoveAsciiColorDistortion());
		
		// wait
		yield return new WaitForSeconds(1f);
		
		Samus.instance.anim.Play("HurtClipHack");
		
		// remove ascii
		Ascii.instance.RemoveAsciiWithoutJackout();
		
		// wait
		yield return new WaitForSeconds(2f);
		
		TutorialMessages.DisplayMessage(Strings.HoldToInteract,null,true);
		
		// enable the wifi connection and place a light on it
		wiFiConnection.enabled = true;
		wiFiConnection.h = true;
		wiFiConnection.highlighted = true;
	}
	
	/// <summary>
	/// Runs EvaluatorHurt at normal speed until 84% of its length, then holds that frame by setting
	/// its speed to 0.
	/// </summary>
	IEnumerator PlayHurtToHackAnim () {
		Samus.instance.anim["EvaluatorHurt"].speed = 1f;
		while (Samus.instance.anim["EvaluatorHurt"].normalizedTime < 0.84f) yield return null;
		Samus.instance.anim["EvaluatorHurt"].speed = 0f;
	}
	
	IEnumerator RemoveAsciiDistortion () {
		while (glitchScript.vertIntensity != 0f) {
			glitchScript.vertIntensity = Mathf.MoveTowards(glitchScript.vertIntensity,0f,Time.deltaTime * 500f);
			yield return null;
		}
	}
	
	IEnumerator RemoveAsciiColorDistortion () {
		while (glitchScript.colorIntensity != 0f) {
			glitchScript.colorIntensity = Mathf.MoveTowards(glitchScript.colorIntensity,0f,Time.deltaTime * 10f);
			yield return null;
		}
	}
	
	
	
	/// <summary>
	/// Steps the modulator through 1, 0.6, 0.8, 0.4, 0.6 and 0 at 4 per second, keeping the light
	/// intensity at 8 times the value. Total travel is 1.8, about 0.45 s at full time. The light is
	/// disabled at the end.
	/// </summary>
	IEnumerator FlickerOffEvaluator () {
		
		BlurryTextWriter.instance.Clear();
		
		float alpha = 1f;
		while (alpha != 0.6f) {
			alpha = Mathf.MoveTowards(alpha,0.6f,Time.deltaTime * 4f);
			evalMat.SetFloat("_Modulator",alpha);
			evaluatorLight.intensity = 8f * alpha;
			yield return null;
		}
		while (alpha != 0.8f) {
			alpha = Mathf.MoveTowards(alpha,0.8f,Time.deltaTime * 4f);
			evalMat.SetFloat("_Modulator",alpha);
			evaluatorLight.intensity = 8f * alpha;
			yield return null;
		}
		while (alpha != 0.4f) {
			alpha = Mathf.MoveTowards(alpha,0.4f,Time.deltaTime * 4f);
			evalMat.SetFloat("_Modulator",alpha);
			evaluatorLight.intensity = 8f * alpha;
			yield return null;
		}
		while (alpha != 0.6f) {
			alpha = Mathf.MoveTowards(alpha,0.6f,Time.deltaTime * 4f);
			evalMat.SetFloat("_Modulator",alpha);
			evaluatorLight.intensity = 8f * alpha;
			yield return null;
		}
		while (alpha != 0.0f) {
			alpha = Mathf.MoveTowards(alpha,0.0f,Time.deltaTime * 4f);
			evalMat.SetFloat("_Modulator",alpha);
			evaluatorLight.intensity = 8f * alpha;
			yield return null;
		}
		evalMat.SetFloat("_Modulator",alpha);
		evaluatorLight.intensity = 8f * alpha;
		evaluatorLight.enabled = false;
	}
	
	
	
	//-------------------- MAIN SEQUENCE ----------------------
	
	public IEnumerator PlayPart3 () {
		
		// crane removes the top
		AudioWrapper.PostEvent("Area1_EvaluatorCrane",gameObject);
		// The crane lifts the top; 0.4 s later the console objects go away and the droid explodes.
		crane.Play();
		
		
		yield return new WaitForSeconds(0.4f);
		
		// play ascii subsidence and remove the computer objects
		computerAnim.Play();
		// The component's Unity null check is false for an object already destroyed, so Destroy is
		// skipped then.
		if (merp) Destroy(merp.gameObject);
		TutorialMessages.Disable();
		foreach (GameObject g in computerStuffs) {
			Destroy(g);
		}
		wiFiConnection.enabled = false;
		
		sparks.SetActive(true);
		
		// he jolts and explodes
		droid.Play("Explode");
		AudioWrapper.PostEvent("Area1_EvaluatorExplosion",gameObject);
		if (AudioWrapper.notUsingWwise) {
			audio.clip = sparkSound;
			audio.loop = false;
			audio.Play();
		}
		
		// now we can ascii connect
		UserData.canWiFi = true;
		
		yield return new WaitForSeconds(2f);
		
		
		// raise both doors and free the ladder, hopefully the hurt anim
		// has ended
		AudioWrapper.SetState("Area1_Ambience","main");
		Music_Bus.instance.SetVolume(0f,1f,1f);
		AudioWrapper.PostEvent("Area1_EvaluatorDoorReOpen",doorSound);
		if (AudioWrapper.notUsingWwise) {
			doorSound.audio.clip = doorOpen;
			doorSound.audio.Play();
		}
		yield return new WaitForSeconds(0.5f);
		if (AudioWrapper.notUsingWwise) {
			// Mirrors CloseDoor in reverse: music rises to 0.5 and dripping to 1, and again only
			// the music value ends the loop.
			while (music.volume != 0.5f) {
				music.volume = Mathf.MoveTowards(music.volume,0.5f,Time.deltaTime * 1f);
				drippingNoise.volume = Mathf.MoveTowards(drippingNoise.volume,1f,2f*Time.deltaTime);
				yield return null;
			}
		}
		else yield return new WaitForSeconds(0.5f);
		
		// time for the neutral anim
		Samus.instance.anim.Play("HurtClipEnd");
		while (Samus.instance.anim.IsPlaying("HurtClipEnd")) yield return null;
		
		
		// reset samus' hurt clip
		Samus.instance.anim.RemoveClip("HurtClipStart");
		// The HurtClip* clips are removed only after HurtClipEnd stops, so none of them is removed
		// while it plays.
		Samus.instance.anim.RemoveClip("HurtClipIdle");
		Samus.instance.anim.RemoveClip("HurtClipHack");
		Samus.instance.anim.RemoveClip("HurtClipEnd");
		
		// enable all of our triggers
		foreach (GameObject g in triggersToEnable) {
			g.SetActive(true);
		}
		
		afterDPs.SetActive(true);
		
		// end him
		Samus.instance.currentSpeed = 0f;
		// Undoes the NIS hand-over requested in TriggerEntered and returns the player to Idle.
		Samus.instance.transferToNIS = false;
		Samus.state = Samus.State.Idle;
		Samus.instance.anim.Play("Idle");
		SaveManager.AddGameObjectToSaveList(gameObject);
		// give the elevator its realization sequence, disabled for now
		elevator.nis = (elevator.gameObject.AddComponent("NIS_ElevatorRealization") as NIS_ElevatorRealization);
		// The elevator's new sequence component is added disabled, so it does nothing until
		// something enables it.
		elevator.nis.enabled = false;
		
		// wait some time, then destroy him
		yield return new WaitForSeconds(3f);
		// Removed 3 s after control returns.
		Destroy(droid.gameObject);
		Destroy(wiFiConnection.gameObject);
	}
	
	IEnumerator FuckUpScreen () {
		yield return null;
	}
	
	IEnumerator PlayFuckySound () {
		
		audio.clip = firstFuckySound;
		audio.loop = false;
		audio.volume = 1f;
		audio.Play();
		
		yield return new WaitForSeconds(1.2f);
		
		merp.Play();
	}
	
	/// <summary>
	/// While goneBlack is true, stretches blackPixel over the whole screen on each GUI pass.
	/// </summary>
	void OnGUI () {
		if (goneBlack) {
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),blackPixel);
		}
	}
	
	// blackness
	public Texture2D blackPixel;
	bool goneBlack;
	
	/// <summary>
	/// Raises both platform lights to intensity 4 at 1 per second; from 0 that takes 4 s.
	/// </summary>
	IEnumerator BrightenPlatformLights () {
		StartCoroutine(FadeInLightMesh());
		while (platformLight1.intensity != 4f) {
			platformLight1.intensity = Mathf.MoveTowards(platformLight1.intensity,4f,Time.deltaTime * 1f);
			platformLight2.intensity = Mathf.MoveTowards(platformLight2.intensity,4f,Time.deltaTime * 1f);
			yield return null;
		}
	}
	
	/// <summary>
	/// Always starts from alpha 0, whatever the material held, and reaches 0.5 after 0.5 s; the
	/// tint stays pure blue.
	/// </summary>
	IEnumerator FadeInLightMesh () {
		Color targetColor = new Color(0,0,1,0.5f);
		float targetAlpha = 0.5f;
		
		float alpha = 0f;
		while (alpha != targetAlpha) {
			alpha = Mathf.MoveTowards(alpha,targetAlpha,Time.deltaTime * 1f);
			blueLight.SetColor("_tintColor",new Color(targetColor.r,targetColor.g,targetColor.b,alpha));
			yield return null;
		}
	}
	
	/// <summary>
	/// The only setter of dialogFinished.
	/// </summary>
	void DialogueEnd () {
		dialogFinished = true;
	}
	
	
	void FlashPressX () {
		enabled = true;
	}
	
	/// <summary>
	/// Set once by ShouldCloseDoor and never cleared.
	/// </summary>
	bool coroutineGuard;
	public GameObject sparks;
	public MovingPlatform elevator;
	
	/// <summary>
	/// Runs on load for an already finished scene. It re-activates triggersToEnable only when
	/// UserData.canShoot is false, then destroys the connection point and this object so the
	/// sequence cannot run again.
	/// </summary>
	public override void SaveManager_Load () {
		if (!UserData.canShoot) {
			foreach (GameObject g in triggersToEnable) {
				g.SetActive(true);
			}
		}
		Destroy(wiFiConnection.gameObject);
		Destroy(gameObject);
	}
}
