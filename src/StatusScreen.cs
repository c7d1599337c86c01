/*
 * Drives a full-screen status display that plays a timed boot sequence, lists subsystem rows with
 * their state, and handles menu selection while the player controller is switched off. OnEnable
 * rebuilds the rows from UserData and starts one of the boot coroutines. Those coroutines advance
 * displayState and drawRulesPercentage, which OnGUI reads to decide what to draw. Update reads
 * input and opens a modal overlay whose text depends on overlayMode. OnGUI draws everything into a
 * render texture, then draws that texture through a material whose glitch parameters are animated
 * by GlitchScreenSlightly and by the scripted scramble sequences.
 */
using System.Collections;
using UnityEngine;

public class StatusScreen : MonoBehaviour
{
	public Texture2D ARIDLogo;

	public Texture2D ruleBoundry;

	public Texture2D blackPixel;

	public Texture2D player;

	public Texture2D bgFader;

	public Texture2D asciiWindow;

	/// <summary>
	/// Holds one StatusPoint per listed subsystem, rebuilt on every OnEnable. Selection indices
	/// 0..Count-1 address these rows, Count is the back entry and Count+1 is the continue entry.
	/// </summary>
	private ArrayList subsystems = new ArrayList();

	/// <summary>
	/// Ranges over 0..subsystems.Count+1 and wraps at both ends; with the eight rows built in
	/// OnEnable that is 0..9.
	/// </summary>
	private int selectionNumber;

	/// <summary>
	/// Set after each stick move and cleared only once the stick returns inside ±0.4, so a held
	/// stick steps one row rather than one row per frame. It starts true so a stick already held
	/// when the screen opens does not move the selection.
	/// </summary>
	private bool joystickDead = true;

	private bool NIS;

	/// <summary>
	/// While true, a modal window is drawn over the screen and Update only looks for the key that
	/// closes it.
	/// </summary>
	private bool restrictedOverlay;

	/// <summary>
	/// While true, Update ignores the activate and back keys and OnGUI hides the back/continue
	/// entries, so a scripted coroutine owns the flow.
	/// </summary>
	public bool isInIntroTutorial;

	private bool isInActivateTutorial;

	private bool showAttentionText = true;

	private bool isActivating;

	private bool motionSensorTutorial;

	public static StatusScreen instance;

	public Texture2D subsystemWindow;

	private OverlayMode overlayMode;

	/// <summary>
	/// Row spacing as a fraction of screen height; at 1080 pixels tall, one row is about 36.2
	/// pixels.
	/// </summary>
	private float lineHeight = 0.0335f;

	/// <summary>
	/// Frame countdown shared by ScrambleString3 and ScrambleString2; scrambleTick2 serves
	/// ScrambleString1 alone.
	/// </summary>
	private int scrambleTick;

	private int scrambleTick2;

	private string scrambleString1;

	private string scrambleString2;

	private string scrambleString3;

	private float faderAlpha;

	private bool inTutorial;

	/// <summary>
	/// Boot stage read by OnGUI. 0 is blank, 1 shows the logo, 2 adds the kernel line, 3 adds the
	/// OS line, 4 adds the rule boxes, 5 adds the subsystem window, 6 runs the reveal wipe, 7 adds
	/// back/continue. The logo and kernel line are drawn only below 6.
	/// </summary>
	public int displayState;

	private bool canSelect = true;

	private bool shouldDisplay2 = true;

	private bool shouldDisplay1 = true;

	/// <summary>
	/// When true, OnEnable skips its own boot coroutine so that a scramble sequence started by
	/// ScrambleRule3 or ScrambleEndRules is the only writer of displayState.
	/// </summary>
	private bool bypassDraw;

	private RenderTexture m_TargetTexture;

	public Material mat;

	/// <summary>
	/// Fraction (1 to 0) of the subsystem area still hidden by the black cover drawn in OnGUI.
	/// </summary>
	private float drawRulesPercentage = 1f;

	private bool gameOver;

	/// <summary>
	/// Text drawn on the black game-over screen; the end sequence toggles it between "_" and empty
	/// to blink a cursor.
	/// </summary>
	private PassableString finalString = new PassableString("_");

	/// <summary>
	/// Set by the end sequence to stop GlitchScreenSlightly's ramps mid-way so the scripted
	/// material values are not overwritten.
	/// </summary>
	private bool endBreakGlitch;

	/// <summary>
	/// Ends GlitchScreenSlightly's outer loop once the end sequence takes over the material.
	/// </summary>
	private bool enlightened;

	private RenderTexture m_PreviousActiveTexture;

	/// <summary>
	/// Waits one frame before creating the render texture at the current screen size and zeroing
	/// the material's glitch parameters. Until it exists, OnGUI draws directly to the screen and
	/// skips the material pass.
	/// </summary>
	private IEnumerator Start()
	{
		yield return null;
		m_TargetTexture = new RenderTexture(Screen.width, Screen.height, 24);
		mat.SetTexture("_MainTex", m_TargetTexture);
		mat.SetFloat("_Intensity", 0f);
		mat.SetFloat("_VertIntensity", 0f);
		mat.SetFloat("_ColorIntensity", 0f);
	}

	/// <summary>
	/// Publishes the singleton and starts each rule label as its unscrambled string.
	/// </summary>
	private void Awake()
	{
		instance = this;
		scrambleString1 = Strings.rule1;
		scrambleString2 = Strings.rule2;
		scrambleString3 = Strings.rule3;
	}

	/// <summary>
	/// Rebuilds the rows so their flags reflect the current UserData, resets the selection to the
	/// first row, freezes the player controller, and picks a boot path: intro tutorial, full
	/// first-time boot, or the short redraw.
	/// </summary>
	private void OnEnable()
	{
		// After rule 3 has been broken, the screen always opens with the intermittent glitch
		// effect running.
		if (UserData.rule3Broken)
		{
			StartCoroutine(GlitchScreenSlightly());
		}
		selectionNumber = 0;
		subsystems.Clear();
		subsystems.Add(new StatusPoint("Network", ">" + Strings.NetworkInterface, UserData.canWiFi));
		subsystems.Add(new StatusPoint("Camo", ">" + Strings.CamouflageSystem, UserData.canCloak));
		subsystems.Add(new StatusPoint("Motion", ">" + Strings.MotionAccelerator, false));
		subsystems.Add(new StatusPoint("Power", ">" + Strings.PowerAssistMovement, false));
		subsystems.Add(new StatusPoint("SemiAuto", ">" + Strings.PowerTransferBypass, UserData.hasSemiAuto));
		subsystems.Add(new StatusPoint("Thrusters", ">" + Strings.Thrusters, false));
		subsystems.Add(new StatusPoint("Shield", ">" + Strings.AntimatterShielding, true));
		subsystems.Add(new StatusPoint("HealthMonitor", ">" + Strings.HealthMonitor, false, true));
		Samus.instance.enabled = false;
		// The scramble entry points set bypassDraw before enabling the component, and enabling a
		// component runs OnEnable at once, so this check keeps two sequences from driving
		// displayState together.
		if (!bypassDraw)
		{
			if (isInIntroTutorial)
			{
				StartCoroutine(PlayIntroTutorial());
			}
			else if (!UserData.hasSeenStatusIntro)
			{
				StartCoroutine(PlayScreenIntro());
			}
			else
			{
				StartCoroutine(ReDrawScreen());
			}
		}
	}

	/// <summary>
	/// Runs the full boot, then the guided tutorial only if it has not been seen before.
	/// </summary>
	private IEnumerator PlayIntroTutorial()
	{
		yield return StartCoroutine(PlayScreenIntro());
		if (!UserData.hasSeenStatusTutorial)
		{
			StartCoroutine(IntroTutorial());
		}
	}

	/// <summary>
	/// Full boot animation. Each wait is measured from one start time in real time, so stage
	/// changes land at 1, 3, 5, 6, 8 and 9 seconds whatever Time.timeScale is, and a long frame
	/// does not push later stages back. Selection is blocked until the wipe finishes.
	/// </summary>
	private IEnumerator PlayScreenIntro()
	{
		canSelect = false;
		drawRulesPercentage = 1f;
		// Set at the start, so a screen closed during the boot will use the short redraw next
		// time.
		UserData.hasSeenStatusIntro = true;
		float startTime = Time.realtimeSinceStartup;
		displayState = 0;
		while (startTime + 1f > Time.realtimeSinceStartup)
		{
			yield return null;
		}
		AudioWrapper.PostEvent("UI_OSFBootSequence1", base.gameObject);
		displayState = 1;
		while (startTime + 3f > Time.realtimeSinceStartup)
		{
			yield return null;
		}
		AudioWrapper.PostEvent("UI_OSFBootSequence2", base.gameObject);
		displayState = 2;
		while (startTime + 5f > Time.realtimeSinceStartup)
		{
			yield return null;
		}
		AudioWrapper.PostEvent("UI_OSFBootSequence3", base.gameObject);
		displayState = 3;
		while (startTime + 6f > Time.realtimeSinceStartup)
		{
			yield return null;
		}
		AudioWrapper.PostEvent("UI_OSFBootSequence4", base.gameObject);
		displayState = 4;
		while (startTime + 8f > Time.realtimeSinceStartup)
		{
			yield return null;
		}
		displayState = 5;
		while (startTime + 9f > Time.realtimeSinceStartup)
		{
			yield return null;
		}
		displayState = 6;
		float scanTime = Time.realtimeSinceStartup;
		AudioWrapper.PostEvent("UI_OSFBootSequenceScanDraw", base.gameObject);
		// Linear wipe over one real second; for example, 0.25 s after scanTime the percentage is
		// 0.75, so three quarters of the cover remains. The last frame can go below zero, so the
		// value is clamped to 0 afterwards.
		while (drawRulesPercentage > 0f)
		{
			drawRulesPercentage = 1f - (Time.realtimeSinceStartup - scanTime);
			yield return null;
		}
		drawRulesPercentage = 0f;
		displayState = 7;
		canSelect = true;
	}

	/// <summary>
	/// Short boot used after the first viewing: one real second of blank screen, then straight to
	/// stage 7 with no cover. That shows every element gated by a lower bound, but not the logo or
	/// the kernel line, which stop at 6.
	/// </summary>
	private IEnumerator ReDrawScreen()
	{
		canSelect = false;
		displayState = 0;
		AudioWrapper.PostEvent("UI_OSFastBoot1", base.gameObject);
		yield return StartCoroutine(TimeGauge.WaitForSecondsInRealTime(1f));
		AudioWrapper.PostEvent("UI_OSFastBoot2", base.gameObject);
		displayState = 7;
		drawRulesPercentage = 0f;
		canSelect = true;
	}

	/// <summary>
	/// Scripted unlock of the subsystem whose UID equals u. It marks that row as activating, waits
	/// until the player presses activate on it, shows the warning overlay, enables the row on the
	/// next press, then waits for the status or back key before restoring play and invoking
	/// callBack.
	/// </summary>
	public IEnumerator PlayActivateSequence(string u, Delegates.VoidDelegate callBack)
	{
		yield return null;
		// Setting this blocks Update's own activate and back handling and hides back/continue, so
		// only this coroutine reacts to those keys.
		isInIntroTutorial = true;
		Samus.instance.enabled = false;
		// Waits for whichever boot coroutine OnEnable started to finish.
		while (!canSelect)
		{
			yield return null;
		}
		for (int i = 0; i < subsystems.Count; i++)
		{
			if (((StatusPoint)subsystems[i]).UID == u)
			{
				((StatusPoint)subsystems[i]).activating = true;
			}
		}
		StartCoroutine(FlashActivateText());
		// Loops until activate is pressed while the selected row is the activating one. The clamp
		// keeps the index inside the list while the selection is on back or continue, where it
		// reads the last row instead.
		while (!Inputs.GetKeyDown(Inputs.keyActivate) || !((StatusPoint)subsystems[Mathf.Clamp(selectionNumber, 0, subsystems.Count - 1)]).activating)
		{
			yield return null;
		}
		restrictedOverlay = true;
		overlayMode = OverlayMode.Activating;
		isInActivateTutorial = true;
		// GetKeyDown stays true for the whole frame of the press, so skipping a frame keeps that
		// same press from satisfying the next wait.
		yield return null;
		while (!Inputs.GetKeyDown(Inputs.keyActivate))
		{
			yield return null;
		}
		AudioWrapper.PostEvent("UI_StatusScreenActivateSubroutine", base.gameObject);
		// On this second press Update also sees the open overlay with isInActivateTutorial set and
		// closes it, so the row shows as enabled once the overlay is gone.
		for (int i = 0; i < subsystems.Count; i++)
		{
			if (((StatusPoint)subsystems[i]).UID == u)
			{
				((StatusPoint)subsystems[i]).activating = false;
				((StatusPoint)subsystems[i]).enabled = true;
			}
		}
		TutorialMessages.DisplayMessage(Strings.PressAgainToExit, null, true);
		while (!Inputs.GetKeyDown(Inputs.keyStatusScreen) && !Inputs.GetKeyDown(Inputs.keyBack))
		{
			yield return null;
		}
		AudioWrapper.PostEvent("ReturnToGame", base.gameObject);
		TutorialMessages.Disable();
		// Disabling the component does not stop coroutines already running on it, so the cleanup
		// and callBack below still run.
		base.enabled = false;
		isInActivateTutorial = false;
		isInIntroTutorial = false;
		restrictedOverlay = false;
		Samus.instance.enabled = true;
		callBack();
	}

	/// <summary>
	/// Blinks the attention label in 0.5 s halves until the activate overlay opens. Offsets grow
	/// from one fixed start time, so the rhythm does not drift. The exit test runs only after a
	/// visible half, so the label is left visible.
	/// </summary>
	private IEnumerator FlashActivateText()
	{
		float time = Time.realtimeSinceStartup;
		float timeOffset = 0.5f;
		while (!isInActivateTutorial)
		{
			showAttentionText = false;
			while (time + timeOffset > Time.realtimeSinceStartup)
			{
				yield return null;
			}
			showAttentionText = true;
			timeOffset += 0.5f;
			while (time + timeOffset > Time.realtimeSinceStartup)
			{
				yield return null;
			}
			timeOffset += 0.5f;
		}
	}

	/// <summary>
	/// Handles navigation and activation only after the boot has finished (canSelect) and outside
	/// the inTutorial state. With no overlay open it moves the selection and dispatches activate
	/// and back; with an overlay open it only looks for the key that closes it.
	/// </summary>
	private void Update()
	{
		if (canSelect && !inTutorial)
		{
			if (!restrictedOverlay)
			{
				// The stick moves only when it has been re-centred since the last move, while the
				// up key steps on every press. Both are ignored during an NIS.
				if ((Inputs.GetAxisVertical() > 0.5f && !joystickDead) || Inputs.GetKeyDown(Inputs.keyUp))
				{
					if (!NIS)
					{
						joystickDead = true;
						selectionNumber--;
						AudioWrapper.PostEvent("UI_DialogueSystemMove", base.gameObject);
						if (selectionNumber < 0)
						{
							// Wraps from the first row to the continue entry; with eight rows, 0 -
							// 1 becomes 9. The down branch wraps 9 back to 0.
							selectionNumber = subsystems.Count + 1;
						}
					}
				}
				if ((Inputs.GetAxisVertical() < -0.5f && !joystickDead) || Inputs.GetKeyDown(Inputs.keyDown))
				{
					if (!NIS)
					{
						joystickDead = true;
						selectionNumber++;
						AudioWrapper.PostEvent("UI_DialogueSystemMove", base.gameObject);
						if (selectionNumber > subsystems.Count + 1)
						{
							selectionNumber = 0;
						}
					}
				}
				// Checks the two extra entries first, because indexing subsystems with Count or
				// Count+1 would be out of range. Subsystem rows are then tested in a fixed order:
				// activating, restricted (neither enabled nor damaged), enabled, damaged. A row
				// that is both enabled and damaged therefore opens the Enabled overlay.
				if (Inputs.GetKeyDown(Inputs.keyActivate) && !isInIntroTutorial)
				{
					if (selectionNumber == subsystems.Count + 1 && !isInActivateTutorial)
					{
						ExitBackToGame();
					}
					else if (selectionNumber == subsystems.Count && !isInActivateTutorial)
					{
						ExitBackToMenu();
					}
					else if (((StatusPoint)subsystems[selectionNumber]).activating)
					{
						restrictedOverlay = true;
						overlayMode = OverlayMode.Activating;
						isInActivateTutorial = true;
					}
					else if (!((StatusPoint)subsystems[selectionNumber]).enabled && !((StatusPoint)subsystems[selectionNumber]).damaged)
					{
						restrictedOverlay = true;
						overlayMode = OverlayMode.Restricted;
						PlayErrorSound();
					}
					else if (((StatusPoint)subsystems[selectionNumber]).enabled)
					{
						restrictedOverlay = true;
						overlayMode = OverlayMode.Enabled;
					}
					else if (((StatusPoint)subsystems[selectionNumber]).damaged)
					{
						restrictedOverlay = true;
						overlayMode = OverlayMode.Damaged;
						PlayErrorSound();
					}
				}
				// Back leaves to the in-game menu if it is open. Otherwise it resumes play
				// directly, restoring time scale, player state and the controller, then disables
				// this screen.
				if (Inputs.GetKeyDown(Inputs.keyBack) && Samus.state != Samus.State.NIS && !isInIntroTutorial)
				{
					if (InGameMenu.instance.enabled)
					{
						ExitBackToMenu();
					}
					else
					{
						AudioWrapper.PostEvent("ReturnToGame", base.gameObject);
						Time.timeScale = 1f;
						Samus.instance.transferToNIS = false;
						Samus.state = Samus.State.Idle;
						Samus.instance.enabled = true;
						base.enabled = false;
					}
				}
			}
			else
			{
				// The Activating overlay closes only on activate, and every other overlay closes
				// only on back.
				if (Inputs.GetKeyDown(Inputs.keyActivate) && isInActivateTutorial)
				{
					restrictedOverlay = false;
				}
				if (Inputs.GetKeyDown(Inputs.keyBack) && !isInActivateTutorial)
				{
					restrictedOverlay = false;
				}
			}
			// Re-arms stick navigation once the stick is back near centre; the 0.4 dead zone is
			// narrower than the 0.5 trigger, so small jitter at the trigger point does not re-arm
			// it.
			if (joystickDead && Mathf.Abs(Inputs.GetAxisVertical()) < 0.4f)
			{
				joystickDead = false;
			}
		}
	}

	/// <summary>
	/// Writes the main-menu line through the blurry text writer, closes the overlay and this
	/// screen, then returns control to the in-game menu.
	/// </summary>
	private void ExitBackToMenu()
	{
		Debug.Log("CALLED");
		BlurryTextWriter.instance.WriteLine(1, Strings.RunMainMenu, false);
		base.enabled = false;
		restrictedOverlay = false;
		InGameMenu.instance.ExitStatusScreen();
	}

	/// <summary>
	/// Closes this screen and any overlay, then lets the in-game menu resume the game.
	/// </summary>
	private void ExitBackToGame()
	{
		base.enabled = false;
		restrictedOverlay = false;
		AudioWrapper.PostEvent("ReturnToGame", base.gameObject);
		InGameMenu.instance.ExitBackToGameFromStatusScreen();
	}

	private void PlayErrorSound()
	{
		AudioWrapper.PostEvent("UI_StatusScreenDisabledSubsystem", base.gameObject);
	}

	/// <summary>
	/// Draws the whole screen into the off-screen texture during repaint, then draws that texture
	/// through mat so the glitch shader applies to everything. After gameOver the material pass is
	/// replaced by a black screen with the blinking cursor.
	/// </summary>
	public void OnGUI()
	{
		BeginRenderTextureGUI(m_TargetTexture);
		GUI.depth = -201;
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), blackPixel);
		GUI.color = Color.white;
		GUI.depth = -1;
		GUI.skin = GlobalGUI.hudSkin;
		// All sizes are fractions of the screen. The logo is 0.22 of screen width and centred; at
		// 1920 wide it is 422.4 pixels wide at x 748.8, and 480 tall from the 1.1365 aspect
		// factor.
		if (displayState >= 1 && displayState < 6)
		{
			GUI.DrawTexture(new Rect((float)Screen.width * 0.5f - (float)Screen.width * 0.22f * 0.5f, (float)Screen.height * 0.12f, (float)Screen.width * 0.22f, (float)Screen.width * 0.22f * 1.1365f), ARIDLogo);
		}
		if (displayState >= 2 && displayState < 6)
		{
			GUI.Label(new Rect(0f, (float)Screen.height * 0.58f, Screen.width, (float)Screen.height * 0.1f), Strings.status_BootingKernal, "32Centered");
		}
		if (displayState >= 3)
		{
			GUI.Label(new Rect(0f, (float)Screen.height * 0.62f, Screen.width, (float)Screen.height * 0.1f), Strings.status_PrimaryOperating, "32Centered");
		}
		if (displayState >= 4)
		{
			// Three frames 0.245 W wide at x 0.13, 0.38 and 0.625 W. Each label sits 0.01 W inside
			// its frame and is 0.225 W wide; rule 3 is on the left and rule 1 on the right.
			GUI.DrawTexture(new Rect((float)Screen.width * 0.13f, (float)Screen.height * 0.66f, (float)Screen.width * 0.245f, (float)Screen.width * 0.245f * 0.236f), ruleBoundry);
			GUI.DrawTexture(new Rect((float)Screen.width * 0.38f, (float)Screen.height * 0.66f, (float)Screen.width * 0.245f, (float)Screen.width * 0.245f * 0.236f), ruleBoundry);
			GUI.DrawTexture(new Rect((float)Screen.width * 0.625f, (float)Screen.height * 0.66f, (float)Screen.width * 0.245f, (float)Screen.width * 0.245f * 0.236f), ruleBoundry);
			// A broken rule 3 is no longer drawn. Rules 2 and 1 disappear the same way once the
			// end sequence clears their display flags.
			if (!UserData.rule3Broken)
			{
				GUI.Label(new Rect((float)Screen.width * 0.14f, (float)Screen.height * 0.68f, (float)Screen.width * 0.225f, (float)Screen.width * 0.225f * 0.236f), scrambleString3, "32Centered");
			}
			if (shouldDisplay2)
			{
				GUI.Label(new Rect((float)Screen.width * 0.39f, (float)Screen.height * 0.68f, (float)Screen.width * 0.225f, (float)Screen.width * 0.225f * 0.236f), scrambleString2, "32Centered");
			}
			if (shouldDisplay1)
			{
				GUI.Label(new Rect((float)Screen.width * 0.635f, (float)Screen.height * 0.68f, (float)Screen.width * 0.225f, (float)Screen.width * 0.225f * 0.236f), scrambleString1, "32Centered");
			}
		}
		if (displayState >= 5)
		{
			GUI.DrawTexture(new Rect((float)Screen.width * 0.5f - (float)Screen.width * 0.74f * 0.5f, (float)Screen.height * 0.175f, (float)Screen.width * 0.74f, (float)Screen.width * 0.74f * 0.308f), asciiWindow);
			GUI.DrawTexture(new Rect((float)Screen.width * 0.6f, (float)Screen.height * 0.2f, (float)Screen.height * 0.422f * 0.997f * 0.82f, (float)Screen.height * 0.422f * 0.82f), player);
			float lowest = (float)Screen.height * 0.2f;
			// Row i is drawn at 0.2 H + i × lineHeight × H; at 1080 tall, row 0 is at 216 pixels
			// and row 7 at about 469. The right-hand status text is chosen in the same order
			// Update uses: activating, enabled, damaged, then restricted.
			for (int i = 0; i < subsystems.Count; i++)
			{
				if (selectionNumber == i)
				{
					GUI.Label(new Rect((float)Screen.width * 0.148f, lowest + (float)Screen.height * lineHeight * (float)i, (float)Screen.width * 0.27f, (float)Screen.height * 0.03f), ((StatusPoint)subsystems[i]).text, "SelectedMenuOption");
				}
				else
				{
					GUI.Label(new Rect((float)Screen.width * 0.148f, lowest + (float)Screen.height * lineHeight * (float)i, (float)Screen.width * 0.27f, (float)Screen.height * 0.03f), ((StatusPoint)subsystems[i]).text);
				}
				if (((StatusPoint)subsystems[i]).activating)
				{
					if (showAttentionText)
					{
						GUI.Label(new Rect((float)Screen.width * 0.4f, lowest + (float)Screen.height * lineHeight * (float)i, (float)Screen.width * 0.13f, (float)Screen.height * 0.03f), Strings.Attention, "32RightYellow");
					}
				}
				else if (((StatusPoint)subsystems[i]).enabled)
				{
					GUI.Label(new Rect((float)Screen.width * 0.4f, lowest + (float)Screen.height * lineHeight * (float)i, (float)Screen.width * 0.13f, (float)Screen.height * 0.03f), Strings.Enabled, "32RightGreen");
				}
				else if (((StatusPoint)subsystems[i]).damaged)
				{
					GUI.Label(new Rect((float)Screen.width * 0.4f, lowest + (float)Screen.height * lineHeight * (float)i, (float)Screen.width * 0.13f, (float)Screen.height * 0.03f), Strings.Damaged, "32RightRed");
				}
				else
				{
					GUI.Label(new Rect((float)Screen.width * 0.4f, lowest + (float)Screen.height * lineHeight * (float)i, (float)Screen.width * 0.13f, (float)Screen.height * 0.03f), Strings.Restricted, "32RightRed");
				}
			}
			// Black cover whose top edge stays at 0.1 H while its height (0.52 H at full) shrinks
			// with drawRulesPercentage, so the window is revealed from the bottom up; at 0.5 the
			// cover ends at 0.36 H.
			GUI.DrawTexture(new Rect((float)Screen.width * 0.1f, (float)Screen.height * 0.1f, (float)Screen.width * 0.8f, (float)Screen.height * 0.52f * drawRulesPercentage), blackPixel);
		}
		// Back and continue sit below the rules, at 0.85 H and one lineHeight lower, and are
		// highlighted when the selection is at Count or Count+1.
		if (displayState >= 7 && !isInIntroTutorial)
		{
			float lowest2 = (float)Screen.height * 0.85f;
			if (selectionNumber == subsystems.Count)
			{
				GUI.Label(new Rect((float)Screen.width * 0.073f, lowest2, (float)Screen.width * 0.25f, (float)Screen.height * 0.03f), ">" + Strings.back, "SelectedMenuOption");
			}
			else
			{
				GUI.Label(new Rect((float)Screen.width * 0.073f, lowest2, (float)Screen.width * 0.25f, (float)Screen.height * 0.03f), ">" + Strings.back);
			}
			if (selectionNumber == subsystems.Count + 1)
			{
				GUI.Label(new Rect((float)Screen.width * 0.073f, lowest2 + (float)Screen.height * lineHeight, (float)Screen.width * 0.25f, (float)Screen.height * 0.03f), ">" + Strings.continueGame, "SelectedMenuOption");
			}
			else
			{
				GUI.Label(new Rect((float)Screen.width * 0.073f, lowest2 + (float)Screen.height * lineHeight, (float)Screen.width * 0.25f, (float)Screen.height * 0.03f), ">" + Strings.continueGame);
			}
		}
		// Darkens the screen, centres a 0.425 W by 0.409 H window, and fills it with the text set
		// for the current overlayMode.
		if (restrictedOverlay)
		{
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), bgFader);
			GUI.DrawTexture(new Rect((float)Screen.width * 0.5f - (float)Screen.width * 0.425f * 0.5f, (float)Screen.height * 0.5f - (float)Screen.height * 0.409f * 0.5f, (float)Screen.width * 0.425f, (float)Screen.height * 0.409f), subsystemWindow);
			if (overlayMode == OverlayMode.Restricted)
			{
				GUI.Label(new Rect((float)(Screen.width / 2) - (float)Screen.width * 0.4f * 0.5f, (float)Screen.height * 0.35f, (float)Screen.width * 0.4f, (float)Screen.height * 0.2f), Strings.AccessRestricted, "32CenteredRed");
				GUI.Label(new Rect((float)(Screen.width / 2) - (float)Screen.width * 0.4f * 0.5f, (float)Screen.height * 0.42f, (float)Screen.width * 0.4f, (float)Screen.height * 0.2f), Strings.OrganicOfficerRequired, "32Centered");
				GUI.Label(new Rect((float)(Screen.width / 2) - (float)Screen.width * 0.4f * 0.5f, (float)Screen.height * 0.51f, (float)Screen.width * 0.4f, (float)Screen.height * 0.2f), Strings.AutomaticOverride, "32Centered");
				GUI.Label(new Rect((float)(Screen.width / 2) - (float)Screen.width * 0.4f * 0.5f, (float)Screen.height * 0.62f, (float)Screen.width * 0.4f, (float)Screen.height * 0.2f), Strings.PressToGoBack, "32Centered");
			}
			else if (overlayMode == OverlayMode.Enabled)
			{
				GUI.Label(new Rect((float)(Screen.width / 2) - (float)Screen.width * 0.4f * 0.5f, (float)Screen.height * 0.35f, (float)Screen.width * 0.4f, (float)Screen.height * 0.2f), Strings.SubsystemActive, "32CenteredGreen");
				GUI.Label(new Rect((float)(Screen.width / 2) - (float)Screen.width * 0.4f * 0.5f, (float)Screen.height * 0.42f, (float)Screen.width * 0.4f, (float)Screen.height * 0.2f), Strings.SubsystemOnlineAndWorking, "32Centered");
				GUI.Label(new Rect((float)(Screen.width / 2) - (float)Screen.width * 0.4f * 0.5f, (float)Screen.height * 0.62f, (float)Screen.width * 0.4f, (float)Screen.height * 0.2f), Strings.PressToGoBack, "32Centered");
			}
			else if (overlayMode == OverlayMode.Damaged)
			{
				GUI.Label(new Rect((float)(Screen.width / 2) - (float)Screen.width * 0.4f * 0.5f, (float)Screen.height * 0.35f, (float)Screen.width * 0.4f, (float)Screen.height * 0.2f), Strings.SubsystemDamaged, "32CenteredRed");
				GUI.Label(new Rect((float)(Screen.width / 2) - (float)Screen.width * 0.4f * 0.5f, (float)Screen.height * 0.42f, (float)Screen.width * 0.4f, (float)Screen.height * 0.2f), Strings.ThisSystemHasBeenDamaged, "32Centered");
				GUI.Label(new Rect((float)(Screen.width / 2) - (float)Screen.width * 0.4f * 0.5f, (float)Screen.height * 0.62f, (float)Screen.width * 0.4f, (float)Screen.height * 0.2f), Strings.PressToGoBack, "32Centered");
			}
			else if (overlayMode == OverlayMode.Activating)
			{
				GUI.Label(new Rect((float)(Screen.width / 2) - (float)Screen.width * 0.4f * 0.5f, (float)Screen.height * 0.35f, (float)Screen.width * 0.4f, (float)Screen.height * 0.2f), Strings.PublicDeathImminent, "32CenteredYellow");
				GUI.Label(new Rect((float)(Screen.width / 2) - (float)Screen.width * 0.4f * 0.5f, (float)Screen.height * 0.42f, (float)Screen.width * 0.4f, (float)Screen.height * 0.2f), Strings.CriteriaForOverrideHasBeenMet, "32Centered");
				GUI.Label(new Rect((float)(Screen.width / 2) - (float)Screen.width * 0.4f * 0.5f, (float)Screen.height * 0.62f, (float)Screen.width * 0.4f, (float)Screen.height * 0.2f), Strings.PressToActivate, "32Centered");
			}
		}
		EndRenderTextureGUI();
		// The off-screen texture is shown only after Start has created it.
		if (m_TargetTexture != null && !gameOver)
		{
			Graphics.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), m_TargetTexture, mat);
		}
		else if (gameOver)
		{
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), blackPixel);
			GUI.Label(new Rect((float)Screen.width * 0.1f, (float)Screen.height * 0.1f, (float)Screen.width * 0.5f, (float)Screen.height * 0.1f), finalString.myString);
		}
	}

	/// <summary>
	/// Entry point for the status tutorial: idles the player animation, prompts for the status key
	/// and sets isInIntroTutorial, so the next OnEnable takes the tutorial path.
	/// </summary>
	public void StatusTutorial()
	{
		Samus.instance.anim.CrossFade("Idle", 0.3f);
		TutorialMessages.DisplayMessage(Strings.PressToCheckStatus, null, true);
		isInIntroTutorial = true;
		StartCoroutine(StartStatusTutorial());
	}

	/// <summary>
	/// Same as StatusTutorial, but the guided tutorial then asks for the camouflage row instead of
	/// the network row.
	/// </summary>
	public void StatusTutorialMotionSensor()
	{
		Samus.instance.anim.CrossFade("Idle", 0.3f);
		TutorialMessages.DisplayMessage(Strings.PressToCheckStatus, null, true);
		isInIntroTutorial = true;
		motionSensorTutorial = true;
		StartCoroutine(StartStatusTutorial());
	}

	/// <summary>
	/// Freezes the player controller until the status key is pressed, then clears the prompt and
	/// hands over to Samus.instance.EnableStatusScreen.
	/// </summary>
	private IEnumerator StartStatusTutorial()
	{
		Samus.instance.enabled = false;
		while (!Inputs.GetKeyDown(Inputs.keyStatusScreen))
		{
			yield return null;
		}
		TutorialMessages.Disable();
		Samus.instance.EnableStatusScreen();
	}

	/// <summary>
	/// Guided tutorial that runs after the intro boot. It waits for two separate activate presses,
	/// then for activate on the required row, shows the restricted overlay, waits for back, then
	/// for the status or back key to leave. Afterwards it resumes play and chains two dialogues.
	/// </summary>
	private IEnumerator IntroTutorial()
	{
		UserData.hasSeenStatusTutorial = true;
		TutorialMessages.Disable();
		Samus.instance.enabled = false;
		FullScreenTutorials.instance.Show(Strings.OperatingSystem, Strings.WelcomeToOS);
		if (motionSensorTutorial)
		{
			FullScreenTutorials.instance.Show(Strings.CheckYourCamoSystem, Strings.SelectCamo);
		}
		else
		{
			FullScreenTutorials.instance.Show(Strings.CheckYourNetwork, Strings.SelectYourNetwork);
		}
		while (!Inputs.GetKeyDown(Inputs.keyActivate))
		{
			yield return null;
		}
		// Each skipped frame keeps a single press from satisfying the following wait as well.
		yield return null;
		while (!Inputs.GetKeyDown(Inputs.keyActivate))
		{
			yield return null;
		}
		yield return null;
		// Keeps waiting until activate is pressed with the required row selected: row 0 (Network)
		// normally, row 1 (Camo) in the motion-sensor variant.
		while (!Inputs.GetKeyDown(Inputs.keyActivate) || (selectionNumber != 0 && !motionSensorTutorial) || (selectionNumber != 1 && motionSensorTutorial))
		{
			yield return null;
		}
		PlayErrorSound();
		restrictedOverlay = true;
		overlayMode = OverlayMode.Restricted;
		// The back key that ends this wait is also seen by Update, which closes the overlay in
		// that frame because isInActivateTutorial is false.
		while (!Inputs.GetKeyDown(Inputs.keyBack))
		{
			yield return null;
		}
		yield return null;
		TutorialMessages.DisplayMessage(Strings.PressAgainToExit, null, true);
		while (!Inputs.GetKeyDown(Inputs.keyStatusScreen) && !Inputs.GetKeyDown(Inputs.keyBack))
		{
			yield return null;
		}
		// Restores normal play before the dialogue starts; TutorialEnd1 runs when "Networking 1_2"
		// ends.
		AudioWrapper.PostEvent("ReturnToGame", base.gameObject);
		Samus.instance.transferToNIS = false;
		Samus.state = Samus.State.Idle;
		isInActivateTutorial = false;
		isInIntroTutorial = false;
		TutorialMessages.Disable();
		base.enabled = false;
		Time.timeScale = 1f;
		Samus.instance.enabled = true;
		DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("Networking 1_2"), this, TutorialEnd1);
	}

	private void TutorialEnd1()
	{
		StartCoroutine(FinishStatusTuorial());
	}

	/// <summary>
	/// Plays the glitch event, then waits 0.7 s of scaled time (timeScale was reset to 1 above)
	/// before opening the second dialogue.
	/// </summary>
	private IEnumerator FinishStatusTuorial()
	{
		GlitchScreenEffect.instance.PlayGlitchEvent();
		yield return new WaitForSeconds(0.7f);
		DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("Networking 1_3"), this, DialogueEnd);
	}

	private void DialogueEnd()
	{
		Samus.instance.transferToNIS = false;
		Samus.state = Samus.State.Idle;
	}

	/// <summary>
	/// Opens the screen for the scripted rule-3 break. bypassDraw is set first so the OnEnable
	/// triggered by enabling does not start a normal boot.
	/// </summary>
	public void ScrambleRule3()
	{
		bypassDraw = true;
		base.enabled = true;
		AudioWrapper.PostEvent("PressStart", base.gameObject);
		StartCoroutine(_ScrambleRule3());
	}

	/// <summary>
	/// Opens the screen for the final sequence that scrambles rules 1 and 2, with the same
	/// bypassDraw ordering as ScrambleRule3.
	/// </summary>
	public void ScrambleEndRules()
	{
		bypassDraw = true;
		base.enabled = true;
		AudioWrapper.PostEvent("PressStart", base.gameObject);
		StartCoroutine(_ScrambleEndRules());
	}

	/// <summary>
	/// Repeats the first four boot stages, then scrambles rule 3 in four brief flashes and two
	/// seconds of continuous scrambling. It then marks the rule broken, skips straight to the
	/// reveal wipe and closes the screen three seconds later.
	/// </summary>
	private IEnumerator _ScrambleRule3()
	{
		canSelect = false;
		drawRulesPercentage = 1f;
		UserData.hasSeenStatusIntro = true;
		float startTime = Time.realtimeSinceStartup;
		displayState = 0;
		while (startTime + 1f > Time.realtimeSinceStartup)
		{
			yield return null;
		}
		AudioWrapper.PostEvent("UI_OSFBootSequence1", base.gameObject);
		displayState = 1;
		while (startTime + 3f > Time.realtimeSinceStartup)
		{
			yield return null;
		}
		AudioWrapper.PostEvent("UI_OSFBootSequence2", base.gameObject);
		displayState = 2;
		while (startTime + 5f > Time.realtimeSinceStartup)
		{
			yield return null;
		}
		AudioWrapper.PostEvent("UI_OSFBootSequence3", base.gameObject);
		displayState = 3;
		while (startTime + 6f > Time.realtimeSinceStartup)
		{
			yield return null;
		}
		AudioWrapper.PostEvent("UI_OSFBootSequence4", base.gameObject);
		displayState = 4;
		StartCoroutine(GlitchScreenSlightly());
		// From here the waits use scaled time, unlike the real-time stage timing above.
		yield return new WaitForSeconds(0.4f);
		ScrambleString3Once();
		yield return new WaitForSeconds(0.2f);
		scrambleString3 = Strings.rule3;
		yield return new WaitForSeconds(1f);
		ScrambleString3Once();
		yield return new WaitForSeconds(0.15f);
		scrambleString3 = Strings.rule3;
		yield return new WaitForSeconds(0.1f);
		ScrambleString3Once();
		yield return new WaitForSeconds(0.1f);
		scrambleString3 = Strings.rule3;
		yield return new WaitForSeconds(0.1f);
		ScrambleString3Once();
		yield return new WaitForSeconds(0.3f);
		scrambleString3 = Strings.rule3;
		yield return new WaitForSeconds(0.3f);
		float timer = 0f;
		AudioWrapper.PostEvent("UI_OSScrambleRuleLoop", base.gameObject);
		// MoveTowards lands exactly on 2, so the exact comparison ends the loop after about two
		// seconds, reshuffling every other frame.
		while (timer != 2f)
		{
			timer = Mathf.MoveTowards(timer, 2f, Time.deltaTime);
			ScrambleString3();
			yield return null;
		}
		AudioWrapper.PostEvent("UI_OSScrambleRuleStop", base.gameObject);
		// Once this is set, OnGUI no longer draws rule 3, and every later OnEnable starts the
		// slight glitch.
		UserData.rule3Broken = true;
		yield return new WaitForSeconds(1f);
		AudioWrapper.PostEvent("UI_OSFBootSequenceScanDrawGlitchy", base.gameObject);
		displayState = 6;
		float scanTime = Time.realtimeSinceStartup;
		while (drawRulesPercentage > 0f)
		{
			drawRulesPercentage = 1f - (Time.realtimeSinceStartup - scanTime);
			yield return null;
		}
		drawRulesPercentage = 0f;
		displayState = 7;
		yield return new WaitForSeconds(3f);
		// The component is disabled first, but this coroutine keeps running to post the closing
		// audio events and clear bypassDraw.
		base.enabled = false;
		AudioWrapper.PostEvent("Area2_DroidDeathMusicStop", Level2AmbienceAndMusic.go);
		AudioWrapper.PostEvent("ReturnToGame", base.gameObject);
		bypassDraw = false;
	}

	/// <summary>
	/// Final sequence: the same boot stages and flash pattern applied to rules 1 and 2 together,
	/// after which both are hidden. The wipe stops with 20% of the cover left, the glitch shader
	/// ramps up in three steps, and the screen cuts to a blinking cursor on black before disabling
	/// itself.
	/// </summary>
	private IEnumerator _ScrambleEndRules()
	{
		canSelect = false;
		drawRulesPercentage = 1f;
		UserData.hasSeenStatusIntro = true;
		float startTime = Time.realtimeSinceStartup;
		displayState = 0;
		while (startTime + 1f > Time.realtimeSinceStartup)
		{
			yield return null;
		}
		AudioWrapper.PostEvent("UI_OSFBootSequence1", base.gameObject);
		displayState = 1;
		while (startTime + 3f > Time.realtimeSinceStartup)
		{
			yield return null;
		}
		AudioWrapper.PostEvent("UI_OSFBootSequence2", base.gameObject);
		displayState = 2;
		while (startTime + 5f > Time.realtimeSinceStartup)
		{
			yield return null;
		}
		AudioWrapper.PostEvent("UI_OSFBootSequence3", base.gameObject);
		displayState = 3;
		while (startTime + 6f > Time.realtimeSinceStartup)
		{
			yield return null;
		}
		AudioWrapper.PostEvent("UI_OSFBootSequence4", base.gameObject);
		displayState = 4;
		yield return new WaitForSeconds(0.4f);
		AudioWrapper.PostEvent("UI_OSScrambleRuleOneShot", base.gameObject);
		ScrambleString2Once();
		ScrambleString1Once();
		yield return new WaitForSeconds(0.2f);
		scrambleString2 = Strings.rule2;
		scrambleString1 = Strings.rule1;
		yield return new WaitForSeconds(1f);
		AudioWrapper.PostEvent("UI_OSScrambleRuleOneShot", base.gameObject);
		ScrambleString2Once();
		ScrambleString1Once();
		yield return new WaitForSeconds(0.15f);
		scrambleString2 = Strings.rule2;
		scrambleString1 = Strings.rule1;
		yield return new WaitForSeconds(0.1f);
		AudioWrapper.PostEvent("UI_OSScrambleRuleOneShot", base.gameObject);
		ScrambleString2Once();
		ScrambleString1Once();
		yield return new WaitForSeconds(0.1f);
		scrambleString2 = Strings.rule2;
		scrambleString1 = Strings.rule1;
		yield return new WaitForSeconds(0.1f);
		AudioWrapper.PostEvent("UI_OSScrambleRuleOneShot", base.gameObject);
		ScrambleString2Once();
		ScrambleString1Once();
		yield return new WaitForSeconds(0.3f);
		scrambleString2 = Strings.rule2;
		scrambleString1 = Strings.rule1;
		yield return new WaitForSeconds(0.3f);
		float timer = 0f;
		AudioWrapper.PostEvent("UI_OSScrambleRuleLoop", base.gameObject);
		while (timer != 2f)
		{
			timer = Mathf.MoveTowards(timer, 2f, Time.deltaTime);
			ScrambleString2();
			ScrambleString1();
			yield return null;
		}
		shouldDisplay2 = false;
		shouldDisplay1 = false;
		AudioWrapper.PostEvent("UI_OSScrambleRuleStop", base.gameObject);
		yield return new WaitForSeconds(1f);
		displayState = 6;
		float scanTime = Time.realtimeSinceStartup;
		AudioWrapper.PostEvent("UI_OSFBootSequenceScanDrawGlitchyBroken", base.gameObject);
		// Stops the wipe at 0.8 instead of 0, so the cover still hides most of the subsystem area.
		while (drawRulesPercentage > 0.8f)
		{
			drawRulesPercentage = 1f - (Time.realtimeSinceStartup - scanTime);
			yield return null;
		}
		drawRulesPercentage = 0.8f;
		// Stops GlitchScreenSlightly's ramps; the two skipped frames let it observe the flag
		// before enlightened ends its loop and the material values below are set.
		endBreakGlitch = true;
		yield return null;
		yield return null;
		enlightened = true;
		AudioWrapper.PostEvent("UI_OSBigEndScramble1", base.gameObject);
		// Each step raises one shader parameter and holds it for a real-time wait: intensity, then
		// vertical, then colour.
		mat.SetFloat("_Intensity", 1f);
		yield return StartCoroutine(TimeGauge.WaitForSecondsInRealTime(0.4f));
		AudioWrapper.PostEvent("UI_OSBigEndScramble2", base.gameObject);
		mat.SetFloat("_VertIntensity", 0.6f);
		yield return StartCoroutine(TimeGauge.WaitForSecondsInRealTime(0.6f));
		AudioWrapper.PostEvent("UI_OSBigEndScramble3", base.gameObject);
		mat.SetFloat("_ColorIntensity", 2f);
		yield return StartCoroutine(TimeGauge.WaitForSecondsInRealTime(1f));
		AudioWrapper.PostEvent("UI_OSBigEndScrambleCut", base.gameObject);
		// gameOver replaces the material pass in OnGUI with a black screen showing finalString.
		displayState = 0;
		gameOver = true;
		// Blinks the cursor at 0.2 s real-time steps, then disables the screen.
		finalString.myString = "_";
		yield return StartCoroutine(TimeGauge.WaitForSecondsInRealTime(0.2f));
		finalString.myString = string.Empty;
		yield return StartCoroutine(TimeGauge.WaitForSecondsInRealTime(0.2f));
		finalString.myString = "_";
		yield return StartCoroutine(TimeGauge.WaitForSecondsInRealTime(0.2f));
		finalString.myString = string.Empty;
		yield return StartCoroutine(TimeGauge.WaitForSecondsInRealTime(0.2f));
		finalString.myString = "_";
		yield return StartCoroutine(TimeGauge.WaitForSecondsInRealTime(0.2f));
		finalString.myString = string.Empty;
		yield return StartCoroutine(TimeGauge.WaitForSecondsInRealTime(0.2f));
		finalString.myString = "_";
		yield return StartCoroutine(TimeGauge.WaitForSecondsInRealTime(0.2f));
		finalString.myString = string.Empty;
		finalString.myString = "_";
		yield return StartCoroutine(TimeGauge.WaitForSecondsInRealTime(0.2f));
		finalString.myString = string.Empty;
		yield return StartCoroutine(TimeGauge.WaitForSecondsInRealTime(0.2f));
		finalString.myString = "_";
		yield return StartCoroutine(TimeGauge.WaitForSecondsInRealTime(0.2f));
		finalString.myString = string.Empty;
		yield return StartCoroutine(TimeGauge.WaitForSecondsInRealTime(0.2f));
		finalString.myString = "_";
		yield return StartCoroutine(TimeGauge.WaitForSecondsInRealTime(0.2f));
		finalString.myString = string.Empty;
		yield return StartCoroutine(TimeGauge.WaitForSecondsInRealTime(0.2f));
		finalString.myString = "_";
		yield return StartCoroutine(TimeGauge.WaitForSecondsInRealTime(0.2f));
		finalString.myString = string.Empty;
		base.enabled = false;
		AudioWrapper.PostEvent("ReturnToGame", base.gameObject);
	}

	/// <summary>
	/// Fisher–Yates shuffle of rule 3's characters. For "abc", n starts at 3; it swaps index 2 with
	/// a random index in 0..2, then index 1 with one in 0..1, giving each order of the characters
	/// equal chance. Strings of length 0 or 1 come back unchanged.
	/// </summary>
	private void ScrambleString3Once()
	{
		AudioWrapper.PostEvent("UI_OSScrambleRuleOneShot", base.gameObject);
		scrambleString3 = Strings.rule3;
		char[] chars = scrambleString3.ToCharArray();
		System.Random rand = new System.Random();
		int n = chars.Length;
		while (n > 1)
		{
			n--;
			int k = rand.Next(n + 1);
			char tmpChar = chars[k];
			chars[k] = chars[n];
			chars[n] = tmpChar;
		}
		scrambleString3 = new string(chars);
	}

	/// <summary>
	/// Same shuffle as ScrambleString3Once applied to rule 2, without the sound.
	/// </summary>
	private void ScrambleString2Once()
	{
		scrambleString2 = Strings.rule2;
		char[] chars = scrambleString2.ToCharArray();
		System.Random rand = new System.Random();
		int n = chars.Length;
		while (n > 1)
		{
			n--;
			int k = rand.Next(n + 1);
			char tmpChar = chars[k];
			chars[k] = chars[n];
			chars[n] = tmpChar;
		}
		scrambleString2 = new string(chars);
	}

	/// <summary>
	/// Same shuffle applied to rule 1.
	/// </summary>
	private void ScrambleString1Once()
	{
		scrambleString1 = Strings.rule1;
		char[] chars = scrambleString1.ToCharArray();
		System.Random rand = new System.Random();
		int n = chars.Length;
		while (n > 1)
		{
			n--;
			int k = rand.Next(n + 1);
			char tmpChar = chars[k];
			chars[k] = chars[n];
			chars[n] = tmpChar;
		}
		scrambleString1 = new string(chars);
	}

	/// <summary>
	/// Reshuffles only when the countdown is 0, then sets it to 2 and decrements. Starting from 0
	/// the frames run shuffle→1, 1→0, shuffle→1, so the text changes every other frame.
	/// </summary>
	private void ScrambleString3()
	{
		if (scrambleTick == 0)
		{
			scrambleString3 = Strings.rule3;
			char[] chars = scrambleString3.ToCharArray();
			System.Random rand = new System.Random();
			int n = chars.Length;
			while (n > 1)
			{
				n--;
				int k = rand.Next(n + 1);
				char tmpChar = chars[k];
				chars[k] = chars[n];
				chars[n] = tmpChar;
			}
			scrambleString3 = new string(chars);
			scrambleTick = 2;
		}
		scrambleTick--;
	}

	/// <summary>
	/// Uses the same scrambleTick as ScrambleString3 and the same every-other-frame rhythm.
	/// </summary>
	private void ScrambleString2()
	{
		if (scrambleTick == 0)
		{
			scrambleString2 = Strings.rule2;
			char[] chars = scrambleString2.ToCharArray();
			System.Random rand = new System.Random();
			int n = chars.Length;
			while (n > 1)
			{
				n--;
				int k = rand.Next(n + 1);
				char tmpChar = chars[k];
				chars[k] = chars[n];
				chars[n] = tmpChar;
			}
			scrambleString2 = new string(chars);
			scrambleTick = 2;
		}
		scrambleTick--;
	}

	/// <summary>
	/// Keeps its own countdown, so calling it in the same frame as ScrambleString2 does not consume
	/// rule 2's tick.
	/// </summary>
	private void ScrambleString1()
	{
		if (scrambleTick2 == 0)
		{
			scrambleString1 = Strings.rule1;
			char[] chars = scrambleString1.ToCharArray();
			System.Random rand = new System.Random();
			int n = chars.Length;
			while (n > 1)
			{
				n--;
				int k = rand.Next(n + 1);
				char tmpChar = chars[k];
				chars[k] = chars[n];
				chars[n] = tmpChar;
			}
			scrambleString1 = new string(chars);
			scrambleTick2 = 2;
		}
		scrambleTick2--;
	}

	/// <summary>
	/// Intermittent glitch loop that runs while the component is enabled and the end sequence has
	/// not started. Each round plays one to three short pulses of the material parameters, then
	/// pauses one or two real seconds.
	/// </summary>
	private IEnumerator GlitchScreenSlightly()
	{
		float t3 = 0f;
		float t2 = Time.realtimeSinceStartup;
		float t = 40f;
		while (base.enabled && !enlightened)
		{
			// Integer Random.Range excludes its upper bound, so this yields 1, 2 or 3 pulses. The
			// pause below yields 1 or 2 seconds.
			int glitchesThisRound = Random.Range(1, 4);
			for (int i = 0; i < glitchesThisRound; i++)
			{
				t2 = Time.realtimeSinceStartup;
				AudioWrapper.PostEvent("UI_OperatingSystemGlitch", base.gameObject);
				while (t3 != 0.1f && !endBreakGlitch)
				{
					// The lerp factor is elapsed real time × 40 clamped to 1, so each ramp
					// completes within about 0.025 s. At the 0.1 peak, colour is 0.001 and
					// vertical is 0.01.
					t3 = Mathf.Lerp(t3, 0.1f, Mathf.Clamp((Time.realtimeSinceStartup - t2) * t, 0f, 1f));
					mat.SetFloat("_Intensity", t3);
					mat.SetFloat("_ColorIntensity", t3 * 0.01f);
					mat.SetFloat("_VertIntensity", t3 * 0.1f);
					if (endBreakGlitch)
					{
						break;
					}
					yield return null;
				}
				t2 = Time.realtimeSinceStartup;
				while (t3 != 0f && !endBreakGlitch)
				{
					t3 = Mathf.Lerp(t3, 0f, Mathf.Clamp((Time.realtimeSinceStartup - t2) * t, 0f, 1f));
					mat.SetFloat("_Intensity", t3);
					mat.SetFloat("_ColorIntensity", t3 * 0.01f);
					mat.SetFloat("_VertIntensity", t3 * 0.1f);
					if (endBreakGlitch)
					{
						break;
					}
					yield return null;
				}
			}
			yield return StartCoroutine(TimeGauge.WaitForSecondsInRealTime(Random.Range(1, 3)));
		}
	}

	/// <summary>
	/// Runs only on the repaint event. It saves the active render target, switches to targetTexture
	/// and clears only its colour to transparent black. With a null texture nothing is switched, so
	/// GUI draws straight to the screen.
	/// </summary>
	protected void BeginRenderTextureGUI(RenderTexture targetTexture)
	{
		if (Event.current.type == EventType.Repaint)
		{
			m_PreviousActiveTexture = RenderTexture.active;
			if (targetTexture != null)
			{
				RenderTexture.active = targetTexture;
				GL.Clear(false, true, new Color(0f, 0f, 0f, 0f));
			}
		}
	}

	/// <summary>
	/// Restores the render target saved by BeginRenderTextureGUI; it runs only on repaint, as the
	/// save does.
	/// </summary>
	protected void EndRenderTextureGUI()
	{
		if (Event.current.type == EventType.Repaint)
		{
			RenderTexture.active = m_PreviousActiveTexture;
		}
	}

	/// <summary>
	/// Which message the modal overlay shows; set together with restrictedOverlay in Update and in
	/// the tutorial coroutines.
	/// </summary>
	private enum OverlayMode
	{
		Restricted,
		Enabled,
		Damaged,
		Activating
	}
}
