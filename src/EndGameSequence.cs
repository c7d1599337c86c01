/*
 * Plays a scripted closing scene. Once TriggerEntered runs, it waits for the player to reach the
 * NIS state and walks the player to playerStandPosition. It then hides the player and hands over
 * to the security droid for a chain of conversations, and each DialogueSystem.main.Enable call is
 * given a callback that starts the next coroutine, so scans, helmet removal, arm removal and the
 * final fade run in that order. The droid Animation cached in Start is shared by every droid step.
 * lastDialogueSwitch lets PlayEndSequence wait on the last callback, and toBeContinuedString is
 * drawn by OnGUI before MainMenu loads.
 */
using UnityEngine;
using System.Collections;

public class EndGameSequence : MonoBehaviour {
	
	public Animation scanLines1;
	public Animation scanLines2;
	public GameObject[] screenStuff;
	public Transform playerStandPosition;
	public Transform camPoint;
	
	public AnimationClip walkEntryClip;
	public AnimationClip entrySurpriseClip;
	public AnimationClip firstDialogueIdleClip;
	public AnimationClip removeHelmetClip;
	public AnimationClip removeHelmetIdleClip;
	public AnimationClip endClip;
	
	public GameObject attachedHead;
	public GameObject detachedHead;
	
	public GameObject attachedArm;
	public GameObject detachedArm;
	
	public GameObject steamParticle1;
	public GameObject steamParticle2;
	public GameObject steamParticle3;
	
	public GameObject securityDroid;
	
	private Animation anim;
	public Material headMat;
	public Light headLight;
	public Light removedHeadLight;
	/// <summary>
	/// Rate factor for the head light fade: FadeOutHeadLight lowers intensity by this much per
	/// second, so an intensity of 5.76 reaches zero in one second.
	/// </summary>
	private float headLightMax = 5.76f;

	/// <summary>
	/// Set only by CallBackFromLastDialogue; PlayEndSequence polls it each frame to resume after
	/// the "Removed" conversation.
	/// </summary>
	private bool lastDialogueSwitch; 
	
	/// <summary>
	/// Passed to TextTyper.Type and read by OnGUI every frame, so whatever it holds is what the
	/// centred label shows.
	/// </summary>
	private PassableString toBeContinuedString = new PassableString(string.Empty);
	
	private void TriggerEntered() {
		FadeInOut.instance.fadeAudio = false;
		// Enabling the component lets OnGUI run; the scene itself waits in WaitAndStartNIS until
		// the player state becomes NIS.
		enabled = true;

		Samus.instance.transferToNIS = true;
		AudioWrapper.SetState("E3_Ambience", "InDecon");
		AudioWrapper.SetMusicState("E3_Music", "InDecon");
		StartCoroutine(WaitAndStartNIS());
	}

	private IEnumerator WaitAndStartNIS() {
		while (Samus.state != Samus.State.NIS) {
			yield return null;
		}
		StartCoroutine(PlaySequence());
	}
	
	public void Start() {
		// Every droid clip is played on this cached Animation, so Start must have run before any
		// step of the sequence.
		anim = securityDroid.animation;
		// Puts the face glow back to full, so a zero left by FadeOutHeadMat does not carry into
		// this run.
		headMat.SetFloat("_FaceGlowIntensity", 1f);
	}
	
	public IEnumerator PlaySequence() {
		StartCoroutine(Samus.instance.HolsterWeaponNIS());
		PlayerCameraController.instance.SetSpeed(2f);
		Samus.instance.CameraTriggerEntered(camPoint.position, true, true, false);
		Samus.instance.anim.AddClip(walkEntryClip, "IntroWalk");
		Samus.instance.anim.Play("IntroWalk");
		
		StartCoroutine(MoveToTarget());
		yield return null;
	}
	
	private IEnumerator MoveToTarget() {
		Transform playerTrans = Samus.instance.myTransform;
		float x = Samus.instance.myTransform.position.x;
		
		// Only x moves, at 2 units per second, and z is forced to 0. MoveTowards returns the exact
		// target once within a step, so the loop ends; a 6 unit gap takes 3 seconds.
		while (x != playerStandPosition.position.x) {
			x = Mathf.MoveTowards(x, playerStandPosition.position.x, Time.deltaTime * 2f);
			playerTrans.position = new Vector3(x, playerTrans.position.y, 0f);
			yield return null;
		}
		
		foreach (GameObject g in screenStuff) {
			g.SetActive(true);
		}
		AudioWrapper.PostEvent("E3_ScreenOn", screenStuff[0]);
		
		Samus.instance.anim.AddClip(entrySurpriseClip, "Surprise");
		Samus.instance.anim.CrossFade("Surprise");
		Samus.instance.anim.RemoveClip("IntroWalk");
		while (Samus.instance.anim.IsPlaying("Surprise")) {
			yield return null;	
		}
		
		yield return new WaitForSeconds(2f);
		
		// The player object is hidden and its component disabled so that only the droid is seen
		// during the conversations.
		Samus.instance.charTransform.gameObject.SetActive(false);
		Samus.instance.enabled = false;
		securityDroid.SetActive(true);
		DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("Medical Room"), this, CallBackFromFirstDialogue);
	}
	
	private void CallBackFromFirstDialogue() {
		StartCoroutine(ScanPlayerAndStartNextDialogue());
	}
	
	private IEnumerator ScanPlayerAndStartNextDialogue() {
		yield return StartCoroutine(ScanPlayer());
		DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("Human Scanned"), this, CallBackFromSecondDialogue);
		yield return new WaitForSeconds(4f);
		AudioWrapper.PostEvent("E3_EndMusic", this.gameObject);
	}
	
	private void CallBackFromSecondDialogue() {
		StartCoroutine(PlayThirdDialogue());
	}
	
	private IEnumerator PlayThirdDialogue() {
		yield return StartCoroutine(ScanPlayer());
		DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("Rescanned"), this, CallBackFromThirdDialogue);
	}
	
	private void CallBackFromThirdDialogue() {
		StartCoroutine(RemoveHelmetAndStartFourthDialogue());
	}
	
	private IEnumerator RemoveHelmetAndStartFourthDialogue() {
		anim.Play("RemoveHelmet");
		yield return new WaitForSeconds(1f);
		AudioWrapper.PostEvent("E3_PlayerDecompress", Samus.instance.gameObject);
		steamParticle1.SetActive(true);
		StartCoroutine(DropLifeSupport());
		StartCoroutine(DropShield());
		StartCoroutine(FadeOutHeadMat());
		// At 70% through the clip the attached head is swapped for the detached one, so the model
		// change lines up with that point of the animation.
		while (anim["RemoveHelmet"].normalizedTime < 0.7f) {
			yield return null;
		}
		AudioWrapper.PostEvent("E3_PlayerRemoveHelmet", Samus.instance.gameObject);
		attachedHead.SetActive(false);
		detachedHead.SetActive(true);
		while (anim.IsPlaying("RemoveHelmet")) {
			yield return null;
		}
		anim.Play("RemoveHelmetIdle");
		DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("Head Gone"), this, CallBackFromFourthDialogue);
	}
	
	private void CallBackFromFourthDialogue() {
		StartCoroutine(PlayEndSequence());
	}
	
	private void DropHelmet() {
		StartCoroutine(_DropHelmet());
	}
	
	private IEnumerator _DropHelmet() {
		AudioWrapper.PostEvent("E3_EndMusicStop", this.gameObject);
		yield return new WaitForSeconds(1f);
		anim.Play("DropHelmet");
		AudioWrapper.PostEvent("E3_PlayerDropHelmet", Samus.instance.gameObject);
		yield return new WaitForSeconds(.7f);
		AudioWrapper.PostEvent("E3_PlayerHelmetHitGround", Samus.instance.gameObject);
	}
	
	private IEnumerator PlayEndSequence() {
		anim.Play("End");
		AudioWrapper.PostEvent("E3_DroidWalksOut", Samus.instance.gameObject);
		// Halfway through the End clip the arm objects are swapped, paired with the drag sound.
		while (anim["End"].normalizedTime < 0.5f) {
			yield return null;
		}
		AudioWrapper.PostEvent("E3_DroidRemovesArmAndDrags", Samus.instance.gameObject);
		
		attachedArm.SetActive(false);
		detachedArm.SetActive(true);
		
		yield return new WaitForSeconds(4f);
		DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("Removed"), this, CallBackFromLastDialogue);
		// Blocks until the last conversation's callback sets the flag, then waits 0.1 seconds
		// before the screens go off.
		while (!lastDialogueSwitch) {
			yield return null;
		}
		yield return new WaitForSeconds(0.1f);
		AudioWrapper.PostEvent("E3_ScreenOff", screenStuff[0]);
		foreach (GameObject g in screenStuff) {
			g.SetActive(false);
		}
		AudioWrapper.PostEvent("E3_FadeOut1", this.gameObject);
		Ambience_Bus.instance.SetVolume(0f, 2f, 0f);
		FadeInOut.instance.FadeOut(2f);
		// The fade takes 2 seconds, so this wait leaves one second of black before the status
		// screen call.
		yield return new WaitForSeconds(3f);
		
		StatusScreen.instance.ScrambleEndRules();
		yield return new WaitForSeconds(19f);
		
		AudioWrapper.PostEvent("E3_FadeIn1", this.gameObject);
		FadeInOut.instance.FadeIn(1f);
		Ambience_Bus.instance.SetVolume(0, 1f, 1f);
		yield return new WaitForSeconds(2f);

		StartCoroutine(FadeInHeadMat());
		yield return new WaitForSeconds(3f);
		
		AudioWrapper.PostEvent("E3_FinalCut", this.gameObject);
		
		// A near-instant fade plus zero ambience volume gives a hard cut to black.
		FadeInOut.instance.FadeOut(0.001f);
		Ambience_Bus.instance.SetVolume(0, 0, 0);
		yield return new WaitForSeconds(2f);
		
		// The achievement is granted one second after typing starts, and the string is cleared
		// five seconds in, which blanks the OnGUI label.
		StartCoroutine(TextTyper.Type(Strings.toBeContinued, toBeContinuedString, 0.05f));
		yield return new WaitForSeconds(1f);
		Achievements.GrantAchivement("Fallen");
	
		yield return new WaitForSeconds(4f);
		toBeContinuedString.myString = string.Empty;
		yield return new WaitForSeconds(1f);
		MainMenu.skipToCredits = true;
		Application.LoadLevel("MainMenu");
	}
	
	private void CallBackFromLastDialogue() {
			lastDialogueSwitch = true;
	}
	
	private IEnumerator DropLifeSupport() {
		// Health drains at 2 per second, so 10 takes 5 seconds; the HUD is disabled only once
		// health is exactly zero.
		while (Samus.instance.health != 0f) {
			Samus.instance.health = Mathf.MoveTowards(Samus.instance.health, 0f, Time.deltaTime * 2f);
			yield return null;
		}
		InGameHUD.instance.enabled = false;
	}
	
	private IEnumerator DropShield() {
		while (Samus.instance.energy != 0f) {
			Samus.instance.energy = Mathf.MoveTowards(Samus.instance.energy, 0f, Time.deltaTime * 2f);
			yield return null;
		}
	}
	
	private IEnumerator FadeOutHeadMat() {
		StartCoroutine(FadeOutHeadLight());
		// Glow falls at 1 per second, from 1 to 0 in one second, while FadeOutHeadLight runs
		// alongside.
		float faceGlow = 1f;
		while (faceGlow != 0) {
			faceGlow = Mathf.MoveTowards(faceGlow, 0f, Time.deltaTime);
			headMat.SetFloat("_FaceGlowIntensity", faceGlow);
			yield return null;
		}
	}
	
	private IEnumerator FadeOutHeadLight() {
		while (headLight.intensity != 0) {
			headLight.intensity = Mathf.MoveTowards(headLight.intensity, 0f, Time.deltaTime * headLightMax);
			yield return null;
		}
	}
	
	private IEnumerator FadeInHeadMat() {
		AudioWrapper.PostEvent("E3_HelmetLight", this.gameObject);
		StartCoroutine(FadeInHeadLight());
		float faceGlow = 0f;
		while (faceGlow != 1f) {
			// Ten times faster than the fade out: glow goes from 0 to 1 in 0.1 seconds.
			faceGlow = Mathf.MoveTowards(faceGlow, 1f, Time.deltaTime * 10f);
			headMat.SetFloat("_FaceGlowIntensity", faceGlow);
			yield return null;
		}
	}
	
	private IEnumerator FadeInHeadLight() {
		while (removedHeadLight.intensity != 1) {
			// The rate is 57.6 per second, so from 0 the light reaches 1 in about 0.017 seconds, a
			// frame or two.
			removedHeadLight.intensity = Mathf.MoveTowards(removedHeadLight.intensity, 1f, Time.deltaTime * headLightMax * 10f);
			yield return null;
		}
	}
	
	private void PlayerArivedAtPoint() {
		foreach (GameObject g in screenStuff) {
			g.SetActive(true);	
		}
	}
	
	private IEnumerator ScanPlayer() {

		scanLines1.gameObject.SetActive(true);
		scanLines2.gameObject.SetActive(true);
		AudioWrapper.PostEvent("E3_ScanPlayer", this.gameObject);
		float scanSpeed = 3f;
		int numberofCycles = 1;
		scanLines1["Take 001"].speed = scanSpeed;
		scanLines2["Take 001"].speed = scanSpeed;
		scanLines1.Play();
		while (scanLines1["Take 001"].normalizedTime < 0.5f) {
			yield return null;
		}
		// The second sweep starts only when the first is halfway through, which staggers the two.
		scanLines2.Play();
		
		// With numberofCycles at 1 this waits until normalizedTime reaches 2.9; each object hides
		// when its own clip gets there.
		while (scanLines1["Take 001"].normalizedTime - numberofCycles - 1f < 0.9f) {
			yield return null;
		}

		scanLines1.gameObject.SetActive(false);
		
		while (scanLines2["Take 001"].normalizedTime - numberofCycles - 1f < 0.9f) {
			yield return null;
		}
		scanLines2.gameObject.SetActive(false);
	}
	
	private void OnGUI() {
		// Depth -10 draws this above GUI with higher depth values; the rect is centred vertically
		// at 1% of screen height.
		GUI.depth = -10;
		GUI.skin = GlobalGUI.hudSkin;
		GUI.Label(new Rect(0f, Screen.height * 0.5f - Screen.height * 0.01f * 0.5f, Screen.width, Screen.height * 0.01f), toBeContinuedString.myString, "25Centered");
	}
}
