/*
 * Drives the basement mainframe story through a chain of coroutines and dialogue callbacks, and
 * exposes itself to other scripts through the static instance. Using the terminal walks the player
 * to the panel, shows and glitches a computer screen, and plays the droid ambush while
 * DropLifeSupport drains health. After the second talk at the screen the cage opens. Entering the
 * bay restores health and a droid lands to hack. Leaving the bay arms the hit collider, whose
 * HackingDroidShotTrigger later calls DroidShot and SequenceIsOver. SaveManager_Load with the End
 * key rebuilds the finished state.
 */
using UnityEngine;
using System.Collections;


public class MainframeTerminal : SavableObject
{
	/// <summary>
	/// Assigned in Start; HackingDroidShotTrigger and MainframeScreen reach the terminal through
	/// this field.
	/// </summary>
	public static MainframeTerminal instance;
	/// <summary>
	/// Set true when the sequence ends or the End save loads; nothing here sets it back to false.
	/// </summary>
	public static bool wiped;
	public GameObject droidEscapeEvent;
	public Transform walkToPoint;
	public Texture2D computerBG;
	public Animation repairBayDoor;
	public Animation repairBayBot;
	public GameObject repairBotSparks;
	public Renderer botHeadRen;
	public GameObject repairBayDP;
	public AnimationClip grabAnimationClip;
	public GameObject grabbyDroid;
	public GameObject grabbyDroidEscape;
	public bool cheat;
	/// <summary>
	/// Becomes true 0.75 s after the bay door starts lowering around the player, which ends the
	/// DropLifeSupport drain.
	/// </summary>
	private bool inChamber;
	/// <summary>
	/// Makes Used one-shot; later uses do nothing.
	/// </summary>
	private bool hasUsed;
	public GameObject elevatorButtonOn;
	public GameObject elevatorButtonWontUse;
	public GameObject domesticDroidwiper;
	public GameObject stage2DataPoints;
	public GameObject stage1Screen;
	public GameObject hitCollider;
	public GameObject jumpBlocker;
	public GameObject conversationObject;
	public GameObject endDataPoints;
	public GameObject ripParticles;
	public GameObject mainframeInterfacePoint;
	public GameObject[] spawnPoints;
	public GameObject[] endSaveTriggers;
	public MainframeRepairBay bay;
	/// <summary>
	/// True from entering the bay until the Droid Deceit conversation ends; RestoreHealth stops as
	/// soon as it is false.
	/// </summary>
	private bool recharging;
	public SkinnedMeshRenderer droidRen;
	/// <summary>
	/// Captured from droidRen in PlayerArivedInBay; the skin-shift coroutines write to it.
	/// </summary>
	private Material droidMat;
	public Texture2D droidSkin;


	private void Start ()
	{
		instance = this;
		if (cheat)
		{
			Debug.LogWarning(("Cheat called from mainframe terminal in the basement"));
			SetLadder();
		}
	}

	private void Used ()
	{
		if (!hasUsed)
		{
			hasUsed = true;
			// Tells the first screen that the terminal has been used, so its later uses switch to
			// Save Josephs.
			stage1Screen.SendMessage("HasUsedMainframe");
			StartCoroutine(Samus.instance.WalkToTargetAndCallBack(walkToPoint.position, -0.2f, false, this, "PlayerArivedAtInteractionPanel", null, null, true));
		}
	}
	
	private IEnumerator PlayerArivedAtInteractionPanel ()
	{
		string animName = "TurnCW90";
		// Turns clockwise when the player faces left and counter-clockwise otherwise, then zeroes
		// the rotation once the clip ends.
		if (!Samus.facingLeft)
		{
			animName = "TurnCCW90";
		}
		Samus.instance.anim.Play(animName);
		while (Samus.instance.anim.IsPlaying(animName))
		{
			yield return null;
		}
		Samus.instance.charTransform.eulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
		Samus.instance.anim.Play("PushButton");
		AudioWrapper.PostEvent("Generic_PushButtonOnDelay", gameObject);
		yield return new WaitForSeconds(0.5f);
		AudioWrapper.PostEvent("E2_ActivateComputerLog", gameObject);
		// The computer dialogue is closed by ExitImmediately below; its callback has nothing to do.
		DialogueSystem.main.EnableForComputerInterface(new ComputerCovo_Mainframe(), this, ThisShouldNevenHappenDialogueCallBack, computerBG);
		yield return new WaitForSeconds(4.0f);
		AudioWrapper.PostEvent("E2_5_MainframeGlitch", gameObject);
		yield return StartCoroutine(DialogueSystem.main.GlitchScreen());
		DialogueSystem.main.ExitImmediately();
		DialogueSystem.main.enabled = false;
		// Snaps the player to the panel's x, keeps y, sets z to 0 and turns them 90 degrees before
		// the grab clip plays.
		Samus.instance.charTransform.eulerAngles = new Vector3(0.0f, 90.0f, 0.0f);
		Samus.instance.myTransform.position = new Vector3(walkToPoint.position.x, Samus.instance.myTransform.position.y, 0.0f);
		// The clip is registered under the name GrabbedAnimation, which
		// DroidPounceAwayAndStartMainframeConversation later polls.
		Samus.instance.anim.AddClip(grabAnimationClip, "GrabbedAnimation");
		Samus.instance.anim.Play("GrabbedAnimation");
		grabbyDroid.SetActive(true);
		grabbyDroid.animation.Play();
		AudioWrapper.PostEvent("Area2_AmbushMusic", gameObject);
		AudioWrapper.PostEvent("E2_5_DroidWrestlesARID", Samus.instance.gameObject);
		yield return new WaitForSeconds(1.5f);
		// WaitForSeconds counts scaled time, so at 0.3 the 0.1 and 0.7 second waits last about
		// 0.33 and 2.33 real seconds.
		Time.timeScale = 0.3f;
		AudioWrapper.PostEvent("E2_5_TimeSlowDown", Samus.instance.gameObject);
		yield return new WaitForSeconds(0.1f);
		AudioWrapper.PostEvent("E2_5_DroidRipsOutLifeSupport", Samus.instance.gameObject);
		ripParticles.SetActive(true);
		yield return new WaitForSeconds(0.7f);
		Time.timeScale = 1.0f;
		AudioWrapper.PostEvent("E2_5_TimeReturnsToNormal", Samus.instance.gameObject);
		yield return new WaitForSeconds(1.0f);
		// The drain starts before the Ambush conversation and runs until the player is in the
		// chamber.
		StartCoroutine(DropLifeSupport());
		DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("Ambush"), this, CallBackFromDroidMockingYou);
	}

	private void ThisShouldNevenHappenDialogueCallBack ()
	{

	}

	private void CallBackFromDroidMockingYou ()
	{
		StartCoroutine(DroidPounceAwayAndStartMainframeConversation());
	}

	private IEnumerator DroidPounceAwayAndStartMainframeConversation ()
	{
		Destroy(grabbyDroid);
		grabbyDroidEscape.SetActive(true);
		// Waits one frame after activating the escape droid before reading its EnemyDomesticDroid
		// component and starting its escape.
		yield return null;
		StartCoroutine(grabbyDroidEscape.GetComponent<EnemyDomesticDroid>().EscapeToTheCeling(false, true));
		while (Samus.instance.anim.IsPlaying("GrabbedAnimation"))
		{
			yield return null;
		}
		Samus.instance.anim.Play("Idle");
		Samus.instance.SetOrientationToLeft();
		Vector3 meh = Samus.instance.myTransform.position;
		// Moves the player 1.75 units along x from the grab position.
		meh.x += 1.75f;
		Samus.instance.myTransform.position = meh;
		yield return new WaitForSeconds(2.0f);
		DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("Life Support"), this, CallBackFromMonologue);
		// Control returns as soon as Life Support starts; the terminal's collider and DataPoint
		// are then removed, and the elevator button shows its refusing state.
		Samus.state = Samus.State.Idle;
		Destroy(collider);
		Destroy(GetComponent<DataPoint>());
		elevatorButtonOn.SetActive(false);
		elevatorButtonWontUse.SetActive(true);
	}

	private void  CallBackFromMonologue()
	{
		Samus.instance.transferToNIS = false;
		Samus.state = Samus.State.Idle;

	}

	/// <summary>
	/// Called from MainframeScreen after Save Josephs; it replaces the first screen with the
	/// stage-two data points and opens the cage.
	/// </summary>
	public void TalkedToMainframeForTheSecondTime ()
	{
		Destroy(stage1Screen);
		stage2DataPoints.SetActive(true);
		StartCoroutine(OpenUpSecurityCage());
	
	}

	/// <summary>
	/// Opens the cage without swapping the screen.
	/// </summary>
	private void CallBackFromMainframeOffersHelp ()
	{
		StartCoroutine(OpenUpSecurityCage());
	}

	private IEnumerator OpenUpSecurityCage ()
	{
		Music_Bus.instance.SetVolume(0.0f, 2.0f, 0.2f);
		AudioWrapper.PostEvent("E2_5_OpenSecurityBay", repairBayDoor.gameObject);
		repairBayDoor.Play("raise");
		yield return new WaitForSeconds(1.0f);
		botHeadRen.material.SetFloat("_FaceGlowModulator", 0.0f);
		repairBotSparks.SetActive(true);
		AudioWrapper.PostEvent("E2_5_FrySecurityDroid", repairBayBot.gameObject);
		repairBayBot.Play("ShortOutAndCollapse");
		repairBayDP.SetActive(true);
		yield return new WaitForSeconds(2.0f);
		// Returning control here ends the hold that MainframeScreen.Used placed before Save
		// Josephs.
		Samus.instance.transferToNIS = false;
		Samus.state = Samus.State.Idle;
	}

	private IEnumerator PlayerArivedInBay ()
	{
		// recharging is set before RestoreHealth starts; inChamber is set after the door wait,
		// which also ends DropLifeSupport.
		recharging = true;
		AudioWrapper.PostEvent("E2_5_CloseSecurityBayRepairStart", repairBayDoor.gameObject);
		Destroy(stage2DataPoints);
		AudioWrapper.PostEvent("E2_5_CloseSecurityBay", repairBayDoor.gameObject);
		repairBayDoor.Play("lower");
		yield return new WaitForSeconds(0.75f);
		inChamber = true;
		StartCoroutine(RestoreHealth());
		Samus.instance.SwitchOffFaceLight();
		yield return new WaitForSeconds(2.0f);
		domesticDroidwiper.SetActive(true);
		// Taken after the droid is activated; the DomDroid_Shift coroutines read droidMat, so they
		// depend on this step.
		droidMat = droidRen.material;
		Music_Bus.instance.SetVolume(0.0f, 0.4f, 1.0f);
		yield return new WaitForSeconds(0.4f);
		AudioWrapper.PostEvent("E2_5_DroidLands", walkToPoint.gameObject);
		yield return new WaitForSeconds(2.0f);
		// After the fixed 2.4 s of waits since the droid appeared, polls until its landing clip
		// ends before starting the hack loop.
		while (domesticDroidwiper.animation.IsPlaying("Mainframe_LandToHack"))
		{
			yield return null;
		}
		AudioWrapper.PostEvent("E2_5_DroidBeingsHackingMainframe", walkToPoint.gameObject);
		domesticDroidwiper.animation.Play("Mainframe_HackLoop");
		// When Droid Deceit ends, CharacterLeavesBay starts the walk out.
		DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("Droid Deceit"), this, CharacterLeavesBay);
	}

	private void CharacterLeavesBay ()
	{
		StartCoroutine(MovePlayerBackOut());
	}

	private IEnumerator MovePlayerBackOut ()
	{
		// Clearing recharging stops RestoreHealth, so health and energy are set straight to their
		// start values.
		recharging = false;
		Samus.instance.health = Samus.instance.healthOnStart;
		Samus.instance.energy = Samus.instance.energyOnStart;
		Samus.instance.SwitchOnFaceLight();
		jumpBlocker.SetActive(true);
		AudioWrapper.PostEvent("E2_5_OpenSecurityBayRepairsDone", repairBayDoor.gameObject);
		repairBayDoor.Play("raise");
		droidEscapeEvent.SetActive(true);
		yield return new WaitForSeconds(1.0f);
		conversationObject.SetActive(true);
		// The door lowers only after the awaited walk out has finished.
		yield return StartCoroutine(bay.WalkPlayerOut());
		repairBayDoor.Play("lower");
		AudioWrapper.PostEvent("E2_5_CloseSecurityBay", repairBayDoor.gameObject);
		Samus.instance.anim.Play("TurnCW90");
		while (Samus.instance.anim.IsPlaying("TurnCW90"))
		{
			yield return null;
		}
		Samus.instance.SetOrientationToLeft();
		Samus.instance.anim.Play("Idle");
		Destroy(repairBayDP);
		// Arming hitCollider is the last step; its HackingDroidShotTrigger drives the rest of the
		// sequence.
		hitCollider.SetActive(true);
		Samus.state = Samus.State.Idle;
	}

	private void MainframeBeingHacked ()
	{
		AudioWrapper.PostEvent("E2_5_BeginMainframeScramble", walkToPoint.gameObject);
		MainframeAIFlickerer.instance.StartEndFlicker();
	}

	private void SetLadder ()
	{

	}


	/// <summary>
	/// Called from HackingDroidShotTrigger on the hit; stops the ambush music and kills the
	/// flickering AI.
	/// </summary>
	public void DroidShot ()
	{
		AudioWrapper.PostEvent("Area2_AmbushMusicStop", gameObject);
		MainframeAIFlickerer.instance.Die();

	}

	public void SequenceIsOver ()
	{
		elevatorButtonOn.SetActive(true);
		elevatorButtonWontUse.SetActive(false);
		endDataPoints.SetActive(true);
		wiped = true;
		// Null or destroyed triggers test false and are skipped.
		foreach (GameObject i in endSaveTriggers)
		{
			if (i)
			{
				i.SetActive(true);
			}
		}
		foreach (GameObject i in spawnPoints)
		{
			i.SetActive(true);
		}
	}

	public void SaveAfterEvent ()
	{
		// Registers this object under the End key that SaveManager_Load checks, then saves.
		SaveManager.AddGameObjectToSaveList(gameObject, "End");
		SaveManager.Save();

	}

	private IEnumerator DropLifeSupport ()
	{
		while (!inChamber)
		{
			// Drains toward 0.025, not 0, at 0.03 per second; from health 1.0 the floor is reached
			// after about 32.5 seconds.
			Samus.instance.health = Mathf.MoveTowards(Samus.instance.health, 0.025f, Time.deltaTime * 0.03f);
			yield return null;
		}
	}

	private IEnumerator RestoreHealth ()
	{
		// Stops at exactly 1.0 or when recharging ends; if healthOnStart is 1.0, health climbs
		// from 0.025 at 0.1 per second and takes about 9.75 seconds.
		while (Samus.instance.health != 1.0f && recharging)
		{
			Samus.instance.energy = Mathf.MoveTowards(Samus.instance.energy, Samus.instance.energyOnStart, Time.deltaTime * 0.1f);
			Samus.instance.health = Mathf.MoveTowards(Samus.instance.health, Samus.instance.healthOnStart, Time.deltaTime * 0.1f);
			yield return null;
		}
	}

	private void DomDroid_Shift_L ()
	{
		AudioWrapper.PostEvent("DomDroid_ShiftSkin", domesticDroidwiper.gameObject);
		StartCoroutine(_DomDroid_Shift_L());
	}

	private IEnumerator _DomDroid_Shift_L ()
	{
		// Glow and blend rise together from 0 to 1 at 3 per second, about a third of a second,
		// then glow alone falls back while the droidSkin blend stays up.
		float target = 0.0f;
		droidMat.SetTexture("_Skin", droidSkin);
		while (target != 1.0f)
		{
			droidMat.SetFloat("_GlowAmount", target);
			droidMat.SetFloat("_BlendAmount", target);
			target = Mathf.MoveTowards(target, 1.0f, Time.deltaTime * 3.0f);
			yield return null;
		}
		while (target != 0.0f)
		{
			droidMat.SetFloat("_GlowAmount", target);
			target = Mathf.MoveTowards(target, 0.0f, Time.deltaTime * 3.0f);
			yield return null;
		}

		// Each loop writes the value before stepping it, so the final values are set here
		// explicitly.
		droidMat.SetFloat("_GlowAmount", 0.0f);
		droidMat.SetFloat("_BlendAmount", 1.0f);
	}

	private void DomDroid_Shift_D ()
	{
		AudioWrapper.PostEvent("DomDroid_ShiftSkin", domesticDroidwiper.gameObject);
		StartCoroutine(_DomDroid_Shift_D());
	}

	/// <summary>
	/// The reverse shift sets no texture: glow rises alone, then glow and blend fall to 0 together.
	/// </summary>
	private IEnumerator _DomDroid_Shift_D ()
	{
		float target = 0.0f;
		while (target != 1.0f)
		{
			droidMat.SetFloat("_GlowAmount", target);
			target = Mathf.MoveTowards(target, 1.0f, Time.deltaTime * 3.0f);
			yield return null;
		}
		while (target != 0.0f)
		{
			droidMat.SetFloat("_GlowAmount", target);
			droidMat.SetFloat("_BlendAmount", target);
			target = Mathf.MoveTowards(target, 0.0f, Time.deltaTime * 3.0f);
			yield return null;
		}
		
		droidMat.SetFloat("_GlowAmount", 0.0f);
		droidMat.SetFloat("_BlendAmount", 0.0f);


	}

	public override void SaveManager_Load (string arg)
	{
		// Only the End key is handled; it rebuilds the state the live sequence ends in and finally
		// destroys this terminal.
		if (arg == "End")
		{
			droidEscapeEvent.SetActive(true);
			foreach (GameObject i in endSaveTriggers)
			{
				if (i)
				{
					i.SetActive(true);
				}
			}
			Destroy(stage1Screen);
			Destroy(mainframeInterfacePoint);
			Destroy(repairBayBot.gameObject);
			// ReloadEnd destroys the hit trigger's own object along with the droid, the blocker
			// and the conversation object.
			hitCollider.GetComponent<HackingDroidShotTrigger>().ReloadEnd();
			elevatorButtonOn.SetActive(true);
			elevatorButtonWontUse.SetActive(false);
			MainframeAIFlickerer.instance.Die();
			wiped = true;
			endDataPoints.SetActive(true);
			foreach (GameObject i in spawnPoints)
			{
				if (i)
				{
					i.SetActive(true);
				}
			}
			Destroy(gameObject);
		}
	}

}
