/*
 * Runs a text-terminal style front menu. `screenState` picks the screen that OnGUI paints, and the
 * counter `state` reveals that screen's rows one step at a time. The Draw coroutines raise `state`
 * on a timer and type text into shared PassableString holders, keeping `canSelect` false until the
 * reveal ends. Update reads keyboard and gamepad, moves `selectionNumber` within
 * 1..`maxSelectionNumber`, and on select changes `screenState` and starts the matching Draw
 * coroutine. Each GUI pass draws the screen into one render texture, copies it through a material
 * into a second, then draws that to the screen under an overlay. Routes end in quitting, settings,
 * credits, loading a saved slot through SaveManager, or brightness setup followed by a fade and a
 * level load by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Unity runs Start here as a coroutine, so setup can wait a frame before building its render
/// targets.
/// </summary>
public class MainMenu : MonoBehaviour {
    public GUISkin menuSkin;
    /// <summary>
    /// Selects both the OnGUI branch that draws and the Update branch that reads extra input, so
    /// the two always act on the same screen.
    /// </summary>
    public ScreenState screenState;
    /// <summary>
    /// Flow between screens: Main leads to SelectingSaveSlots, Settings or Credits. A slot leads to
    /// LoadingGame, ConfirmStartNew or BrightnessAdjust, and BrightnessAdjust leads to
    /// StartNewGameFresh.
    /// </summary>
    public enum ScreenState{Main,SelectingSaveSlots,ConfirmStartNew,StartNewGameConfirmed,StartNewGameFresh,LoadingGame,Settings,Credits,BrightnessAdjust};
    /// <summary>
    /// Static, so it outlives scene loads. Start reads it once and, when true, opens directly on
    /// the credits screen instead of the main menu.
    /// </summary>
    public static bool skipToCredits;
    /// <summary>
    /// Reveal step for the current screen. Above 0 shows the header line, above 1 the ellipsis
    /// line, above 2 the body, and above 3 the option rows on Main and on the save slots screen.
    /// Each Draw coroutine resets or raises it on its own timeline.
    /// </summary>
    public int state;
    public Texture2D joystick;
    /// <summary>
    /// Enabled only once the brightness screen becomes interactive. It is turned off again when a
    /// new game is chosen or a level load begins.
    /// </summary>
    public Renderer circles;
    public Texture2D menuBG;
    public Texture2D whitePixel;
    public Texture2D brightnessAdjust;
    public Texture2D brightnessAdjustImage;
    bool canLoadGame;
    /// <summary>
    /// Its brightness value is the live setting that Update edits and clamps to 1..4 while the
    /// brightness screen is open.
    /// </summary>
    public CC_BrightnessContrastGamma brightness;

    /// <summary>
    /// Scene name that FadeAndLoadLevel loads. The marker "-1" tells it to call SaveManager.Load
    /// instead of loading a scene by name.
    /// </summary>
    string levelToLoad="Intro_Adjusted";
    /// <summary>
    /// Gate for all navigation and select input. Draw coroutines clear it while text types and set
    /// it when the screen is ready, so a key press can't act on a half-drawn screen.
    /// </summary>
    bool canSelect;
    /// <summary>
    /// Latch that turns the analog stick into single steps. It is set when a stick move is taken
    /// and cleared only when both axes return under 0.4, so holding the stick moves one row. Key
    /// presses use GetKeyDown and ignore the latch.
    /// </summary>
    bool joystickDead=false;
    /// <summary>
    /// Fraction of screen height between header lines; at 1080 pixels tall, 0.028 gives about 30
    /// pixels.
    /// </summary>
    float lineHeight=0.028f;
    /// <summary>
    /// Fraction of screen height between option rows; at 1080 pixels tall, 0.04 gives 43.2 pixels,
    /// so Main's rows sit at 0.63, 0.67, 0.71 and 0.75 of the height.
    /// </summary>
    float largeLineHeight=0.04f;
    /// <summary>
    /// TextTyper writes into these holders over time while OnGUI reads myString on each pass, which
    /// animates the typing. Each starts as a bare "&gt;" prompt. `elipsis` is shared by the second
    /// line of every screen, so each Draw coroutine resets it.
    /// </summary>
    PassableString menuLine1 = new PassableString(">");
    PassableString elipsis = new PassableString (">");
    PassableString loadingSavedData = new PassableString (">");
    PassableString loadingGame1 = new PassableString (">");
    PassableString startingGame1 = new PassableString (">");
    PassableString settings = new PassableString (">");
    PassableString credits1 = new PassableString (">");
	PassableString brightness1 = new PassableString(">");
    /// <summary>
    /// Holds the same string as Strings.no or Strings.yes and is compared against them with ==. It
    /// is seeded from Screen.fullScreen on entering settings and read by ApplySettings.
    /// </summary>
    string isWindowed = Strings.no;
	
	/// <summary>
	/// Upper clamp for `selectionNumber`: set to 4 for Main and the slot screen and to 6 for
	/// Settings.
	/// </summary>
	public int maxSelectionNumber;
	/// <summary>
	/// One-based highlighted row. On the slot screen, 1..3 are the slots and 4 is Back; in
	/// Settings, 5 is Apply and 6 is Back.
	/// </summary>
	public int selectionNumber=1;
    /// <summary>
    /// On a slot with save data, 1 highlights Continue and 2 highlights Start New. Any vertical
    /// move resets it to 1.
    /// </summary>
    public int horizSelection = 1;
	/// <summary>
	/// Whole number of marker steps, 0..56, that places the marker on the brightness bar.
	/// </summary>
	public float menuBrightnessDistance=0;

    /// <summary>
    /// Index of the first credit line shown. OnGUI draws `creditDisplayLength` lines starting here.
    /// </summary>
    int creditStartIndex=0;
    /// <summary>
    /// Time.time of the last credit scroll step. Held keys scroll at most one line per 0.05
    /// seconds.
    /// </summary>
    float creditScrollTimer;

    /// <summary>
    /// Built once by BuildCredits on the first credits visit and kept afterward. Entries flagged
    /// true are drawn in the yellow style.
    /// </summary>
    List<EmotionalString> credits;
    int creditDisplayLength=12;

	/// <summary>
	/// First target, which receives the raw menu. The second target receives that image after it
	/// passes through `mat`, and the second is then drawn to the screen through `mat2`.
	/// </summary>
	RenderTexture m_TargetTexture;
	RenderTexture m_TargetTexture2;
	public Material mat, mat2, matBrightness;
	public Texture2D overlay;

    /// <summary>
    /// Sets the letterbox offset, fades in, makes the render targets after one frame, and starts
    /// either the main menu or the credits reveal.
    /// </summary>
    private IEnumerator Start()
    {
		// A 4:3 screen (1.333) falls within 0.1 of 1.33, so on 1024x768 the offset is 23.04
		// pixels. 16:10 gives 0.5% of the height. 16:9 (1.777) matches neither test, so the offset
		// stays 0 and the slot rows are not lifted.
		float aspectRatio = (float)Screen.width/(float)Screen.height;
        if (Mathf.Abs(aspectRatio - 1.33f) < 0.1f) {
			letterboxOffset = Screen.height * 0.03f;
		} else if (Mathf.Abs(aspectRatio - 1.6f) < 0.1f) {
			letterboxOffset = Screen.height * 0.005f;
		}
		
        // Snaps to black, then fades in over one second so the first drawn frame is not seen
        // abruptly.
        FadeInOut.instance.PopToBlack();
        FadeInOut.instance.FadeIn(1f);
        // Runs before any screen reads the hasSlot1SaveData, hasSlot2SaveData or hasSlot3SaveData
        // flags.
        SaveManager.CheckForSaveSlotContent();

        // WaitForSeconds and Time.deltaTime follow the time scale. A scale of 0 carried over from
        // an earlier scene would stall every reveal timer and the brightness slider.
        Time.timeScale = 1;

        // During this first frame both targets are still null; BeginRenderTextureGUI and the null
        // checks in OnGUI then leave drawing on the screen.
        yield return null;

		// Both targets match the screen size with a 24-bit depth buffer. ApplySettings recreates
		// them after a resolution change.
		m_TargetTexture = new RenderTexture(Screen.width, Screen.height, 24);
		m_TargetTexture2 = new RenderTexture(Screen.width, Screen.height, 24);
		
		// These shader values are set only here. ApplySettings rebinds textures but leaves these
		// numbers as they are.
		mat2.SetTexture("_MainTex", m_TargetTexture);
		mat2.SetFloat("_Intensity", 0.01f);
		mat2.SetFloat("_VertIntensity", 0.01f);
		mat2.SetFloat("_ColorIntensity", 0.05f);
		mat.SetVector("intensity", new Vector4(0.03f, 0.03f, 0.01f, 0.01f));
		matBrightness.SetTexture("_MainTex", brightnessAdjustImage);

        // Four rows on Main: Play, Settings, Credits and Exit.
        maxSelectionNumber = 4;
        Inputs.Init();
        AudioListener.volume = 1;
        // Different audio events and screens depending on whether the game asked to open on the
        // credits.
        if (!skipToCredits)
        {
            AudioWrapper.PostEvent("MainMenu_Start", gameObject);
            StartCoroutine(DrawMainMenu());
        }
        else
        {
            AudioWrapper.PostEvent("MainMenu_EndGameLoadCredits", gameObject);
            screenState = ScreenState.Credits;
            StartCoroutine(DrawCredits());
        }
        // Runs after the first screen coroutine has started, so GUI scaling is ready before its
        // rows appear.
        GlobalGUI.instance.ResizeGUI();
    }

    /// <summary>
    /// Finds the settings rows' starting values. It keeps the last entry in Screen.resolutions
    /// whose width equals the current width; height is not compared, so if both 1920x1080 and
    /// 1920x1200 are listed, the later one wins. If nothing matches, the index keeps its earlier
    /// value, which starts at 0. The language index comes from an exact string match the same way.
    /// </summary>
    void GetCurrentSettingIndexes()
    {
        for (int i = 0; i < Screen.resolutions.Length; i++)
        {
            Debug.Log(Screen.resolutions[i].width);
            if (Screen.width == Screen.resolutions[i].width) {
                resolutionIndex = i;
            }
        }
        for (int i = 0; i < Strings.languages.Length; i++) {
            if (Strings.currentLanguageString == Strings.languages[i]) {
                languageIndex = i;
            }
        }
    }
	
	/// <summary>
	/// Render target that was active before BeginRenderTextureGUI switched it, restored by
	/// EndRenderTextureGUI.
	/// </summary>
	RenderTexture m_PreviousActiveTexture;
	/// <summary>
	/// Pixels subtracted from the y of the slot action rows; 0 unless Start matched a 4:3 or 16:10
	/// aspect.
	/// </summary>
	float letterboxOffset;

    /// <summary>
    /// Indexes into Screen.resolutions and Strings.languages. Settings input changes them with
    /// wrap-around at both ends.
    /// </summary>
    int resolutionIndex=0;
    int languageIndex = 0;
	
	/// <summary>
	/// Acts only on Repaint events, since other GUI events draw nothing. It saves the active
	/// target, then redirects drawing and clears color to transparent without clearing depth. A
	/// null target leaves drawing on the screen. It must be paired with EndRenderTextureGUI within
	/// the same event.
	/// </summary>
	protected void BeginRenderTextureGUI(RenderTexture targetTexture) {
		if (Event.current.type == EventType.Repaint) {
			m_PreviousActiveTexture = RenderTexture.active;
			if (targetTexture != null) {
				RenderTexture.active = targetTexture;
				GL.Clear(false, true, new Color(0,0,0,0));
			}
		}
	}
	
	/// <summary>
	/// Restores the target saved by the matching Begin call, again only on Repaint, so the two
	/// calls stay balanced.
	/// </summary>
	protected void EndRenderTextureGUI() {
		if (Event.current.type == EventType.Repaint) {
			RenderTexture.active = m_PreviousActiveTexture;
		}
	}

    /// <summary>
    /// Draws in three passes. First, the background and current screen go into `m_TargetTexture`.
    /// Second, that image goes through `mat` into `m_TargetTexture2`. Third, the result is drawn to
    /// the screen through `mat2`, and `overlay` goes on top. All rects are fractions of the screen
    /// size, so the layout scales with resolution.
    /// </summary>
    void OnGUI()
    {
		BeginRenderTextureGUI(m_TargetTexture);
        GUI.skin = GlobalGUI.hudSkin;
        // Background is drawn first so every label lands on top of it.
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), menuBG);
        switch (screenState)
        {
            // Rows appear in order as `state` grows. At 2 only the header and ellipsis show, at 3
            // the boxed title and prompt appear, and at 4 the four options become visible.
            case ScreenState.Main:
                if (state > 0)
                {
                    GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * 0.108f, Screen.width * 0.8f, Screen.height * 0.100f), menuLine1.myString);
                }
                if (state > 1)
                {
                    GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * (0.108f + lineHeight), Screen.width * 0.8f, Screen.height * 0.100f), elipsis.myString);
                }
                if (state > 2)
                {
                    // Frame and banner share one rect, so the banner text sits inside the box
                    // outline.
                    GUI.Label(new Rect(Screen.width * 0.5f - Screen.width * 0.7f * 0.5f, Screen.height * 0.21f, Screen.width * 0.7f, Screen.height * 0.24f), "*------------------------------------------------------*\n|                                                      |\n|                                                      |\n|                                                      |\n|                                                      |\n|                                                      |\n*------------------------------------------------------*", "32Centered");
                    GUI.Label(new Rect(Screen.width * 0.5f - Screen.width * 0.7f * 0.5f, Screen.height * 0.21f, Screen.width * 0.7f, Screen.height * 0.24f), "\n      _/_/    _/_/_/    _/_/_/  _/_/_/         \n            _/    _/  _/    _/    _/    _/    _/       \t\n         _/_/_/_/  _/_/_/      _/    _/    _/      \t\n        _/    _/  _/    _/    _/    _/    _/       \t\n_/    _/  _/    _/  _/_/_/  _/_/_/ \t\t\t\n", "32CenteredGreen");
                    // Rows below the box are placed at multiples of `lineHeight`; for example,
                    // 0.21 + 0.028 × 8 puts the boot text at 0.434 of the height.
                    GUI.Label(new Rect(Screen.width * 0.5f - Screen.width * 0.52f * 0.5f, Screen.height * (0.21f + lineHeight * 8), Screen.width * 0.52f, Screen.height * 0.100f), Strings.bootLoader, "28Right");
                    GUI.Label(new Rect(Screen.width * 0.5f - Screen.width * 0.52f * 0.5f, Screen.height * (0.21f + lineHeight * 10f), Screen.width * 0.52f, Screen.height * 0.24f), "------------------------------------------------------", "32Centered");
                    GUI.Label(new Rect(Screen.width * 0.5f - Screen.width * 0.52f * 0.5f, Screen.height * (0.21f + lineHeight * 11f), Screen.width * 0.52f, Screen.height * 0.24f), Strings.makeYourSelection, "32Centered");
                    GUI.Label(new Rect(Screen.width * 0.5f - Screen.width * 0.52f * 0.5f, Screen.height * (0.21f + lineHeight * 12), Screen.width * 0.52f, Screen.height * 0.24f), "------------------------------------------------------", "32Centered");
                }
                if (state > 3)
                {
                    // The highlighted row uses the SelectedMenuOption style and the rest use the
                    // skin default. This pattern repeats for every option list below.
                    if (selectionNumber == 1)
                    {
                        GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * (0.63f), Screen.width * 0.150f, Screen.height * 0.030f), ">"+Strings.Play, "SelectedMenuOption");
                    }
                    else
                    {
                        GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * (0.63f), Screen.width * 0.150f, Screen.height * 0.030f), ">" + Strings.Play);
                    }
                    if (selectionNumber == 2)
                    {
                        GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * (0.63f + largeLineHeight), Screen.width * 0.150f, Screen.height * 0.030f), ">"+Strings.Settings, "SelectedMenuOption");
                    }
                    else
                    {
                        GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * (0.63f + largeLineHeight), Screen.width * 0.150f, Screen.height * 0.030f), ">" + Strings.Settings);
                    }
                    if (selectionNumber == 3)
                    {
                        GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * (0.63f + largeLineHeight * 2), Screen.width * 0.150f, Screen.height * 0.030f), ">" + Strings.Credits, "SelectedMenuOption");
                    }
                    else 
                    {
                        GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * (0.63f + largeLineHeight * 2), Screen.width * 0.150f, Screen.height * 0.030f), ">"+Strings.Credits);
                    }
                    if (selectionNumber == 4)
                    {
                        GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * (0.63f + largeLineHeight * 3), Screen.width * 0.150f, Screen.height * 0.030f), ">"+Strings.Exit, "SelectedMenuOption");
                    }
                    else
                    {
                        GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * (0.63f + largeLineHeight * 3), Screen.width * 0.150f, Screen.height * 0.030f), ">" + Strings.Exit);
                    }
                }
                break;
            // Three slot boxes sit at 0.25, 0.40 and 0.55 of the height. Their labels are at 0.28,
            // 0.43 and 0.58, and their action rows at 0.35, 0.50 and 0.65 minus `letterboxOffset`.
            case ScreenState.SelectingSaveSlots:
                if (state > 0)
                {
                    GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * 0.108f, Screen.width * 0.8f, Screen.height * 0.100f), loadingSavedData.myString);
                }
                if (state > 1)
                {
                    GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * (0.108f + lineHeight), Screen.width * 0.8f, Screen.height * 0.100f), elipsis.myString);
                }
                if (state > 2)
                {
                    GUI.Label(new Rect(Screen.width * 0.5f - Screen.width * 0.7f * 0.5f, Screen.height * 0.25f, Screen.width * 0.7f, Screen.height * 0.24f), "*------------------------------------------------------*\n|                                                      |\n|                                                      |\n|                                                      |\n*------------------------------------------------------*", "32Centered");
                    GUI.Label(new Rect(Screen.width * 0.5f - Screen.width * 0.7f * 0.5f, Screen.height * 0.4f, Screen.width * 0.7f, Screen.height * 0.24f), "*------------------------------------------------------*\n|                                                      |\n|                                                      |\n|                                                      |\n*------------------------------------------------------*", "32Centered");
                    GUI.Label(new Rect(Screen.width * 0.5f - Screen.width * 0.7f * 0.5f, Screen.height * 0.55f, Screen.width * 0.7f, Screen.height * 0.24f), "*------------------------------------------------------*\n|                                                      |\n|                                                      |\n|                                                      |\n*------------------------------------------------------*", "32Centered");

                    GUI.Label(new Rect(Screen.width * (0.130f * 2f), Screen.height * 0.28f, Screen.width * 0.150f, Screen.height * 0.030f), "Slot 1: ");
                    GUI.Label(new Rect(Screen.width * (0.130f * 2f), Screen.height * 0.43f, Screen.width * 0.150f, Screen.height * 0.030f), "Slot 2: ");
                    GUI.Label(new Rect(Screen.width * (0.130f * 2f), Screen.height * 0.58f, Screen.width * 0.150f, Screen.height * 0.030f), "Slot 3: ");

                    // A slot with data shows both Continue and Start New. Only when that slot is
                    // selected does `horizSelection` choose which one is highlighted.
                    if (SaveManager.hasSlot1SaveData)
                    {
                        GUI.Label(new Rect(Screen.width * 0.34f, Screen.height * 0.28f, Screen.width * 0.300f, Screen.height * 0.030f), "Saved Data Detected", "32LeftYellow");
                        if (selectionNumber == 1) {
                            if (horizSelection == 1) {
                                GUI.Label(new Rect(Screen.width * (0.130f * 2f), Screen.height * 0.35f - letterboxOffset, Screen.width * 0.17f, Screen.height * 0.030f), ">" + Strings.ContinueGame, "SelectedMenuOption");
                                GUI.Label(new Rect(Screen.width * 0.45f, Screen.height * 0.35f - letterboxOffset, Screen.width * 0.30f, Screen.height * 0.030f), ">" + Strings.StartNewGame);
                            } else {
                                GUI.Label(new Rect(Screen.width * (0.130f * 2f), Screen.height * 0.35f - letterboxOffset, Screen.width * 0.17f, Screen.height * 0.030f), ">" + Strings.ContinueGame);
                                GUI.Label(new Rect(Screen.width * 0.45f, Screen.height * 0.35f - letterboxOffset, Screen.width * 0.30f, Screen.height * 0.030f), ">" + Strings.StartNewGame, "SelectedMenuOption");
                            }
                        } else {
                            GUI.Label(new Rect(Screen.width * (0.130f * 2f), Screen.height * 0.35f - letterboxOffset, Screen.width * 0.17f, Screen.height * 0.030f), ">" + Strings.ContinueGame);
                            GUI.Label(new Rect(Screen.width * 0.45f, Screen.height * 0.35f - letterboxOffset, Screen.width * 0.30f, Screen.height * 0.030f), ">" + Strings.StartNewGame);
                        }
                    }
                    else
                    {
                        // An empty slot shows only Start New. Update forces `horizSelection` back
                        // to 1 when such a slot is chosen.
                        GUI.Label(new Rect(Screen.width * 0.34f, Screen.height * 0.28f, Screen.width * 0.150f, Screen.height * 0.030f), "Clear", "32LeftGreen");
                        if (selectionNumber == 1) {
                            GUI.Label(new Rect(Screen.width * (0.130f * 2f), Screen.height * 0.35f - letterboxOffset, Screen.width * 0.30f, Screen.height * 0.030f), ">" + Strings.StartNewGame, "SelectedMenuOption");
                        } else {
                            GUI.Label(new Rect(Screen.width * (0.130f * 2f), Screen.height * 0.35f - letterboxOffset, Screen.width * 0.30f, Screen.height * 0.030f), ">" + Strings.StartNewGame);
                        }
                    }
                    if (SaveManager.hasSlot2SaveData)
                    {
                        GUI.Label(new Rect(Screen.width * 0.34f, Screen.height * 0.43f, Screen.width * 0.300f, Screen.height * 0.030f), "Saved Data Detected", "32LeftYellow");
                        if (selectionNumber == 2) {
                            if (horizSelection == 1) {
                                GUI.Label(new Rect(Screen.width * (0.130f * 2f), Screen.height * 0.50f - letterboxOffset, Screen.width * 0.17f, Screen.height * 0.030f), ">" + Strings.ContinueGame, "SelectedMenuOption");
                                GUI.Label(new Rect(Screen.width * 0.45f, Screen.height * 0.50f - letterboxOffset, Screen.width * 0.30f, Screen.height * 0.030f), ">" + Strings.StartNewGame);
                            } else {
                                GUI.Label(new Rect(Screen.width * (0.130f * 2f), Screen.height * 0.50f - letterboxOffset, Screen.width * 0.17f, Screen.height * 0.030f), ">" + Strings.ContinueGame);
                                GUI.Label(new Rect(Screen.width * 0.45f, Screen.height * 0.50f - letterboxOffset, Screen.width * 0.30f, Screen.height * 0.030f), ">" + Strings.StartNewGame, "SelectedMenuOption");
                            }
                        } else {
                            GUI.Label(new Rect(Screen.width * (0.130f * 2f), Screen.height * 0.50f - letterboxOffset, Screen.width * 0.17f, Screen.height * 0.030f), ">" + Strings.ContinueGame);
                            GUI.Label(new Rect(Screen.width * 0.45f, Screen.height * 0.50f - letterboxOffset, Screen.width * 0.30f, Screen.height * 0.030f), ">" + Strings.StartNewGame);
                        }
                    }
                    else
                    {
                        GUI.Label(new Rect(Screen.width * 0.34f, Screen.height * 0.43f, Screen.width * 0.150f, Screen.height * 0.030f), "Clear", "32LeftGreen");
                        if (selectionNumber == 2) {
                            GUI.Label(new Rect(Screen.width * (0.130f * 2f), Screen.height * 0.50f - letterboxOffset, Screen.width * 0.30f, Screen.height * 0.030f), ">" + Strings.StartNewGame, "SelectedMenuOption");
                        } else {
                            GUI.Label(new Rect(Screen.width * (0.130f * 2f), Screen.height * 0.50f - letterboxOffset, Screen.width * 0.30f, Screen.height * 0.030f), ">" + Strings.StartNewGame);
                        }
                    }
                    if (SaveManager.hasSlot3SaveData)
                    {
                        GUI.Label(new Rect(Screen.width * 0.34f, Screen.height * 0.58f, Screen.width * 0.300f, Screen.height * 0.030f), "Saved Data Detected", "32LeftYellow");
                        if (selectionNumber == 3) {
                            if (horizSelection == 1) {
                                GUI.Label(new Rect(Screen.width * (0.130f * 2f), Screen.height * 0.65f - letterboxOffset, Screen.width * 0.17f, Screen.height * 0.030f), ">" + Strings.ContinueGame, "SelectedMenuOption");
                                GUI.Label(new Rect(Screen.width * 0.45f, Screen.height * 0.65f - letterboxOffset, Screen.width * 0.30f, Screen.height * 0.030f), ">" + Strings.StartNewGame);
                            } else {
                                GUI.Label(new Rect(Screen.width * (0.130f * 2f), Screen.height * 0.65f - letterboxOffset, Screen.width * 0.17f, Screen.height * 0.030f), ">" + Strings.ContinueGame);
                                GUI.Label(new Rect(Screen.width * 0.45f, Screen.height * 0.65f - letterboxOffset, Screen.width * 0.30f, Screen.height * 0.030f), ">" + Strings.StartNewGame, "SelectedMenuOption");
                            }
                        } else {
                            GUI.Label(new Rect(Screen.width * (0.130f * 2f), Screen.height * 0.65f - letterboxOffset, Screen.width * 0.17f, Screen.height * 0.030f), ">" + Strings.ContinueGame);
                            GUI.Label(new Rect(Screen.width * 0.45f, Screen.height * 0.65f - letterboxOffset, Screen.width * 0.30f, Screen.height * 0.030f), ">" + Strings.StartNewGame);
                        }
                    }
                    else
                    {
                        GUI.Label(new Rect(Screen.width * 0.34f, Screen.height * 0.58f, Screen.width * 0.150f, Screen.height * 0.030f), "Clear", "32LeftGreen");
                        if (selectionNumber == 3) {
                            GUI.Label(new Rect(Screen.width * (0.130f * 2f), Screen.height * 0.65f - letterboxOffset, Screen.width * 0.30f, Screen.height * 0.030f), ">" + Strings.StartNewGame, "SelectedMenuOption");
                        } else {
                            GUI.Label(new Rect(Screen.width * (0.130f * 2f), Screen.height * 0.65f - letterboxOffset, Screen.width * 0.30f, Screen.height * 0.030f), ">" + Strings.StartNewGame);
                        }
                    }
                }
                // Back is selection 4 and appears one step after the slot boxes.
                if (state > 3)
                {
                    if (selectionNumber == 4)
                    {
                        GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * (0.80f), Screen.width * 0.150f, Screen.height * 0.030f), ">" + Strings.back, "SelectedMenuOption");
                    }
                    else
                    {
                        GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * (0.80f), Screen.width * 0.150f, Screen.height * 0.030f), ">" + Strings.back);
                    }
                }
                break;
            // No is row 1 and Yes is row 2. DrawConfirmStartNew sets selection 1, so the cursor
            // starts on No.
            case ScreenState.ConfirmStartNew:
                if (state > 0)
                {
                    GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * 0.108f, Screen.width * 0.8f, Screen.height * 0.100f), startingGame1.myString);
                }
                if (state > 1)
                {
                    GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * (0.108f + lineHeight), Screen.width * 0.8f, Screen.height * 0.100f), elipsis.myString);
                }
                if (state > 2)
                {
                    GUI.Label(new Rect(Screen.width * 0.5f - Screen.width * 0.52f * 0.5f, Screen.height * (0.20f), Screen.width * 0.52f, Screen.height * 0.24f), "------------------------------------------------------\n\n\n------------------------------------------------------", "32Centered");
                    GUI.Label(new Rect(Screen.width * 0.5f - Screen.width * 0.52f * 0.5f, Screen.height * (0.20f + lineHeight), Screen.width * 0.52f, Screen.height * 0.24f), Strings.StartNewGameWarning, "32Centered");
                    GUI.Label(new Rect(Screen.width * 0.5f - Screen.width * 0.52f * 0.5f, Screen.height * (0.20f + largeLineHeight*2f), Screen.width * 0.52f, Screen.height * 0.24f), Strings.AreYouSureYouWantToDoThis, "32Centered");
                    if (selectionNumber == 1)
                    {
                        GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * (0.63f), Screen.width * 0.150f, Screen.height * 0.030f), ">" + Strings.no, "SelectedMenuOption");
                    }
                    else
                    {
                        GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * (0.63f), Screen.width * 0.150f, Screen.height * 0.030f), ">" + Strings.no);
                    }
                    if (selectionNumber == 2)
                    {
                        GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * (0.63f + largeLineHeight), Screen.width * 0.150f, Screen.height * 0.030f), ">" + Strings.yes, "SelectedMenuOption");
                    }
                    else
                    {
                        GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * (0.63f + largeLineHeight), Screen.width * 0.150f, Screen.height * 0.030f), ">" + Strings.yes);
                    }
                }
                break;
            // Shows only the header and ellipsis lines, with no options.
            case ScreenState.StartNewGameConfirmed:
                if (state > 0)
                {
                    GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * 0.108f, Screen.width * 0.8f, Screen.height * 0.100f), startingGame1.myString);
                }
                if (state > 1)
                {
                    GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * (0.108f + lineHeight), Screen.width * 0.8f, Screen.height * 0.100f), elipsis.myString);
                }
                break;
            // `savingString` is animated by DrawSaveString. English uses a narrow centered rect
            // with the default style; other languages use a full-width rect with the centered
            // style.
            case ScreenState.StartNewGameFresh:
                if (state > 0)
                {
                    GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * 0.108f, Screen.width * 0.8f, Screen.height * 0.100f), startingGame1.myString);
                }
                if (state > 1)
                {
                    GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * (0.108f + lineHeight), Screen.width * 0.8f, Screen.height * 0.100f), elipsis.myString);
                    GUI.Label(new Rect(Screen.width * 0.5f - Screen.width * 0.41f * 0.5f, Screen.height * 0.45f, Screen.width * 0.41f, Screen.height * 0.04f), Strings.savesProgressAutomatically, "32Centered");
                    if (Strings.currentLanguage == Strings.CurrentLanguage.English) {
                        GUI.Label(new Rect(Screen.width * 0.5f - Screen.width * 0.09f * 0.5f, Screen.height * 0.6f, Screen.width * 0.09f, Screen.height * 0.03f), savingString);
                    } else {
                        GUI.Label(new Rect(0, Screen.height * 0.6f, Screen.width, Screen.height * 0.03f), savingString, "32Centered");
                    }
                }
                
                break;
            // Shows only the two header lines while DrawLoadGame counts down to the load.
            case ScreenState.LoadingGame:
                if (state > 0)
                {
                    GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * 0.108f, Screen.width * 0.8f, Screen.height * 0.100f), loadingGame1.myString);
                }
                if (state > 1)
                {
                    GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * (0.108f + lineHeight), Screen.width * 0.8f, Screen.height * 0.100f), elipsis.myString);
                }
                break;
            // Six rows at 0.50 plus multiples of 0.04. The resolution row reads Screen.resolutions
            // at `resolutionIndex`, which GetCurrentSettingIndexes sets on entry.
            case ScreenState.Settings:
                if (state > 0)
                {
                    GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * 0.108f, Screen.width * 0.8f, Screen.height * 0.100f), settings.myString);
                }
                if (state > 1)
                {
                    GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * (0.108f + lineHeight), Screen.width * 0.8f, Screen.height * 0.100f), elipsis.myString);
                }
                if (state > 2)
                {
                    if (selectionNumber == 1)
                    {
                        GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * (0.500f), Screen.width * 0.300f, Screen.height * 0.030f), ">" + Strings.ScreenResolution + ": " + Screen.resolutions[resolutionIndex].width + " X " + Screen.resolutions[resolutionIndex].height, "SelectedMenuOption");
                    }
                    else
                    {
                        GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * (0.500f), Screen.width * 0.300f, Screen.height * 0.030f), ">" + Strings.ScreenResolution + ": " + Screen.resolutions[resolutionIndex].width + " X " + Screen.resolutions[resolutionIndex].height);
                    }
                    if (selectionNumber == 2)
                    {
                        GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * (0.500f + largeLineHeight), Screen.width * 0.300f, Screen.height * 0.030f), ">" + Strings.Language + ": " + Strings.languages[languageIndex], "SelectedMenuOption");
                    }
                    else
                    {
                        GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * (0.500f + largeLineHeight), Screen.width * 0.300f, Screen.height * 0.030f), ">" + Strings.Language + ": " + Strings.languages[languageIndex]);
                    }

                    // Replace removes any period from the yes/no text so it reads as a value after
                    // the colon.
                    if (UserData.antiAliasing) {
                        if (selectionNumber == 3) {
                            GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * (0.500f + largeLineHeight * 2), Screen.width * 0.300f, Screen.height * 0.030f), ">Anti-Aliasing: " + Strings.yes.Replace(".", string.Empty), "SelectedMenuOption");
                        }else {
                            GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * (0.500f + largeLineHeight * 2), Screen.width * 0.300f, Screen.height * 0.030f), ">Anti-Aliasing: " + Strings.yes.Replace(".", string.Empty));
                        }
                    } else {
                        if (selectionNumber == 3) {
                            GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * (0.500f + largeLineHeight * 2), Screen.width * 0.300f, Screen.height * 0.030f), ">Anti-Aliasing: " + Strings.no.Replace(".", string.Empty), "SelectedMenuOption");
                        } else {
                            GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * (0.500f + largeLineHeight * 2), Screen.width * 0.300f, Screen.height * 0.030f), ">Anti-Aliasing: " + Strings.no.Replace(".", string.Empty));
                        }
                    }
                    
                    if (selectionNumber == 4)
                    {
                        GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * (0.500f + largeLineHeight * 3), Screen.width * 0.300f, Screen.height * 0.030f), ">"+Strings.Windowed+": " + isWindowed.Replace(".", string.Empty), "SelectedMenuOption");
                    }
                    else
                    {
                        GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * (0.500f + largeLineHeight * 3), Screen.width * 0.300f, Screen.height * 0.030f), ">" + Strings.Windowed + ": " + isWindowed.Replace(".", string.Empty));
                    }
                    if (selectionNumber == 5)
                    {
                        GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * (0.500f + largeLineHeight * 4), Screen.width * 0.300f, Screen.height * 0.030f), ">"+Strings.Apply, "SelectedMenuOption");
                    }
                    else
                    {
                        GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * (0.500f + largeLineHeight * 4), Screen.width * 0.300f, Screen.height * 0.030f), ">"+Strings.Apply);
                    }
                    if (selectionNumber == 6)
                    {
                        GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * (0.500f + largeLineHeight * 5), Screen.width * 0.300f, Screen.height * 0.030f), ">"+Strings.back, "SelectedMenuOption");
                    }
                    else
                    {
                        GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * (0.500f + largeLineHeight * 5), Screen.width * 0.300f, Screen.height * 0.030f), ">"+Strings.back);
                    }
                }
                break;
            // Shows a window of `creditDisplayLength` lines starting at `creditStartIndex`. The
            // group clips the list to a box 0.4 of the screen height tall.
            case ScreenState.Credits:
                if (state > 0)
                {
                    GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * 0.108f, Screen.width * 0.8f, Screen.height * 0.100f), credits1.myString);
                }
                if (state > 1)
                {
                    GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * (0.108f + lineHeight), Screen.width * 0.8f, Screen.height * 0.100f), elipsis.myString);
                }
                if (state > 2)
                {
                    GUI.Label(new Rect(0, Screen.height * (0.20f), Screen.width, Screen.height * 0.24f), "------------------------------------------------------\n\n\n\n------------------------------------------------------", "32Centered");
                    GUI.Label(new Rect(Screen.width * 0.5f - Screen.width * 0.52f * 0.5f, Screen.height * (0.20f + lineHeight), Screen.width * 0.52f, Screen.height * 0.24f), Strings.ScrollToSeeBackers, "32Centered");
                    GUI.Label(new Rect(Screen.width * 0.5f - Screen.width * 0.52f * 0.5f, Screen.height * (0.20f + largeLineHeight * 2), Screen.width * 0.52f, Screen.height * 0.24f), Strings.PressToGoBack, "32Centered");

                    GUI.BeginGroup(new Rect(Screen.width * 0.130f, Screen.height * (0.20f + lineHeight * 9), Screen.width * 0.74f, Screen.height * 0.4f));
                    for (int i=creditStartIndex;i<creditStartIndex+creditDisplayLength;i++)
                    {
                        if (i < credits.Count)
                        {
                            if (credits[i].emo)
                            {
                                GUILayout.Label(credits[i].text, "32CenteredYellow", GUILayout.Width(Screen.width*0.74f));
                            }
                            else
                            {
                                GUILayout.Label(credits[i].text, "32Centered", GUILayout.Width(Screen.width * 0.74f));
                            }
                        }
                    }
                    GUI.EndGroup();
                }
                break;
            // A sample image is drawn through `matBrightness`, whose brightness Update sets, above
            // a bar with a one-pixel-wide marker.
            case ScreenState.BrightnessAdjust:
                if (state > 0) {
                    GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * 0.108f, Screen.width * 0.8f, Screen.height * 0.100f), brightness1.myString);
                }
                if (state > 1) {
                    GUI.Label(new Rect(Screen.width * 0.130f, Screen.height * (0.108f + lineHeight), Screen.width * 0.8f, Screen.height * 0.100f), elipsis.myString);
                }
                if (state > 2) {
                    GUI.Label(new Rect(0, Screen.height * (0.20f), Screen.width, Screen.height * 0.24f), "------------------------------------------------------\n\n\n\n------------------------------------------------------", "32Centered");
                    GUI.Label(new Rect(Screen.width * 0.5f - Screen.width * 0.52f * 0.5f, Screen.height * (0.20f + lineHeight), Screen.width * 0.52f, Screen.height * 0.24f), Strings.RaiseBrightness, "32Centered");
                    GUI.Label(new Rect(Screen.width * 0.5f - Screen.width * 0.52f * 0.5f, Screen.height * (0.20f + largeLineHeight * 2), Screen.width * 0.52f, Screen.height * 0.24f), Strings.SetThisLow, "32Centered");
                    // Height is tied to width (0.45 × 0.562 of the width) so the image keeps its
                    // shape on any aspect.
                    Graphics.DrawTexture(new Rect(Screen.width * 0.5f - Screen.width * 0.45f * 0.5f, Screen.height * 0.38f, Screen.width * 0.45f, Screen.width * 0.45f * 0.562f), brightnessAdjustImage, matBrightness);
                    GUI.DrawTexture(new Rect(Screen.width * 0.5f - Screen.width * 0.5385f * 0.5f, Screen.height * 0.85f, Screen.width * 0.5385f, Screen.width * 0.5385f * 0.0271f), brightnessAdjust);
                    // Marker x = 0.2370 w + 0.00925 w × steps. At 56 steps that is 0.755 w, inside
                    // the bar that spans 0.231 w to 0.769 w.
                    GUI.DrawTexture(new Rect(Screen.width * 0.2370f + Screen.width * 0.00925f * menuBrightnessDistance, Screen.height * 0.85f, Screen.width * 0.008f, Screen.width * 0.5385f * 0.0271f), whitePixel);
                }
                break;
        }
		EndRenderTextureGUI();
		
		// Second pass copies the first target through `mat`. The null check covers the first
		// frame, before Start creates the targets.
		BeginRenderTextureGUI(m_TargetTexture2);
		if(m_TargetTexture != null) {
			Graphics.DrawTexture(new Rect(0,0,Screen.width,Screen.height), m_TargetTexture, mat);
		}
		EndRenderTextureGUI();
		

		// Final composite to the screen, only on Repaint and only once the second target exists.
		if (Event.current.type.Equals(EventType.Repaint) && m_TargetTexture2 != null) {
			Graphics.DrawTexture(new Rect(0,0,Screen.width,Screen.height), m_TargetTexture2, mat2);
		}
		// Drawn last so the overlay covers the whole processed image.
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), overlay);
    }
	
	/// <summary>
	/// Maps `languageIndex` 0..4 to the matching setter. Any other index leaves the language
	/// unchanged.
	/// </summary>
	void SetLanguage(){
		switch (languageIndex) {
		case 0:
			Strings.SetLanguageToEnglish();
			break;
		case 1:
			Strings.SetLanguageToFrench();
			break;
		case 2:
			Strings.SetLanguageToItalian();
			break;
		case 3:
			Strings.SetLanguageToGerman();
			break;
		case 4:
			Strings.SetLanguageToSpanish();
			break;
		}
	}

    /// <summary>
    /// Works in a fixed order: it switches the control scheme, handles vertical moves, releases the
    /// stick latch, handles per-screen left, right or scroll input, and finally handles select.
    /// </summary>
    void Update()
    {
        // Input from the other device type switches the scheme, so prompts and axes follow
        // whichever device was used last.
        if (Inputs.controlType == Inputs.ControlType.WindowsController)
        {
            if (Inputs.IsDetectingKeyboardInput())
            {
                Inputs.ConfigureForKeyboardMouse();
            }
        }
        else
        {
            if (Inputs.IsDetectingGamepadInput())
            {
                Inputs.ConfigureForWindows();
            }
        }
        
        // The stick counts only while the latch is free; keys count on each press. The row clamps
        // at 1 instead of wrapping, so pressing up on row 1 plays the sound and stays on row 1.
        if ((Input.GetAxis("Vertical") > .5f && !joystickDead) || Input.GetKeyDown(Inputs.keyUp) || Input.GetKeyDown(KeyCode.UpArrow))
        {
            if (canSelect)
            {
                AudioWrapper.PostEvent("Play_sfx_ui_menu_move_up_down", gameObject);
                joystickDead = true;
                selectionNumber--;
                horizSelection = 1;
                if (selectionNumber < 1)
                {
                    selectionNumber = 1;
                }
            }
        }
        // Clamps at `maxSelectionNumber`; in Settings, pressing down on row 6 stays on row 6.
        if ((Input.GetAxis("Vertical") < -0.5f && !joystickDead) || Input.GetKeyDown(Inputs.keyDown) || Input.GetKeyDown(KeyCode.DownArrow))
        {
            if (canSelect)
            {
                AudioWrapper.PostEvent("Play_sfx_ui_menu_move_up_down", gameObject);
                joystickDead = true;
                selectionNumber++;
                horizSelection = 1;
                if (selectionNumber > maxSelectionNumber)
                {
                    selectionNumber = maxSelectionNumber;
                }
            }
        }
        // The latch releases only when both axes are under 0.4. The gap below the 0.5 trigger
        // stops a stick resting near the threshold from firing repeatedly.
        if (joystickDead)
        {
            if (Mathf.Abs(Input.GetAxis("Vertical")) < 0.4f && Mathf.Abs(Input.GetAxis("Horizontal"))<0.4f)
            {
                joystickDead = false;
            }
        }

        if (screenState == ScreenState.BrightnessAdjust)
        {
            // Holding right raises brightness by 1 per second of real frame time, and holding left
            // lowers it the same way.
            float axisH = Inputs.GetAxisHorizontal();
            if (axisH > 0.5f || Input.GetKey(Inputs.keyRight))
            {
                brightness.brightness += 1f * Time.deltaTime;
            }
            else if (axisH < -0.5f || Input.GetKey(Inputs.keyLeft))
            {
                brightness.brightness -= 1f * Time.deltaTime;
            }
            // Clamped to 1..4 and mapped to 0..56 marker steps. For example, 2.5 gives (2.5 − 1) /
            // 3 = 0.5, and 0.5 × 56 = 28 steps.
            brightness.brightness = Mathf.Clamp(brightness.brightness, 1f, 4f);
            menuBrightnessDistance = (brightness.brightness - 1f) / 3f;
            menuBrightnessDistance = Mathf.Floor(menuBrightnessDistance * 56f);

            // Written to UserData and to the material every frame, so the sample image tracks the
            // slider live.
            UserData.brightness = brightness.brightness;
            matBrightness.SetFloat("_brightness", brightness.brightness);
        }
        else if (screenState == ScreenState.Credits)
        {
            // Uses GetKey so a held key keeps scrolling, throttled to one line per 0.05 seconds,
            // about 20 lines a second. The stick ignores the latch here for the same reason.
            if ((Input.GetAxis("Vertical") > .5f || Input.GetKey(Inputs.keyUp) || Input.GetKeyDown(KeyCode.UpArrow)))
            {
                if (canSelect)
                {
                    if (creditScrollTimer + 0.05f < Time.time)
                    {
                        creditScrollTimer = Time.time;
                        creditStartIndex--;
                        if (creditStartIndex < 0)
                        {
                            creditStartIndex = 0;
                        }
                        
                    }
                }
            }
            if ((Input.GetAxis("Vertical") < -0.5f || Input.GetKey(Inputs.keyDown) || Input.GetKeyDown(KeyCode.DownArrow)))
            {
                if (canSelect)
                {
                    if (creditScrollTimer + 0.05f < Time.time)
                    {
                        creditScrollTimer = Time.time;
                        if (creditStartIndex + creditDisplayLength < credits.Count)
                        {
                            creditStartIndex++;
                        }
                    }
                }
            }
            // Returns to Main with `state` 4, so the whole menu appears at once without retyping.
            if (Inputs.GetKeyDown(Inputs.keyBack))
            {
                if (canSelect)
                {
                    AudioWrapper.PostEvent("Play_sfx_ui_menu_back", gameObject);
                    this.screenState = ScreenState.Main;
                    state = 4;
                    selectionNumber = 1;
                    menuLine1.myString = Strings.LoadingMainMenu;
                }
            }
        }
        else if (screenState == ScreenState.SelectingSaveSlots)
        {
            // Any left or right input toggles between Continue and Start New, since the stick test
            // uses the absolute value.
            if ((Mathf.Abs(Input.GetAxis("Horizontal")) > .5f && !joystickDead) || Input.GetKeyDown(Inputs.keyLeft) || Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(Inputs.keyRight))
            {
                if (canSelect)
                {
                    AudioWrapper.PostEvent("Play_sfx_ui_menu_move_left_right", gameObject);
                    joystickDead = true;
                    if (horizSelection == 1)
                    {
                        horizSelection = 2;
                    }
                    else
                    {
                        horizSelection = 1;
                    }
                }
            }
        }
        else if (screenState == ScreenState.Settings)
        {
            // Right steps the highlighted setting forward: resolution and language wrap to 0 past
            // the end, while anti-aliasing and windowed simply flip.
            if ((Input.GetAxis("Horizontal") > .5f && !joystickDead) || Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(Inputs.keyRight))
            {
                if (canSelect)
                {
                    AudioWrapper.PostEvent("Play_sfx_ui_menu_move_left_right", gameObject);
                    joystickDead = true;
                    if (selectionNumber == 1)
                    {
                        resolutionIndex++;
                        if (resolutionIndex > Screen.resolutions.Length - 1)
                        {
                            resolutionIndex = 0;
                        }
                    }
                    else if (selectionNumber == 2) {
                        languageIndex++;
                        if (languageIndex > Strings.languages.Length - 1){
                            languageIndex = 0;
                        }
                    }
                    else if(selectionNumber==3){
                        if (UserData.antiAliasing) {
                            UserData.antiAliasing = false;
                        } else {
                            UserData.antiAliasing = true;
                        }
                    }
                    else if (selectionNumber == 4)
                    {
                        if (isWindowed == Strings.no)
                        {
                            isWindowed = Strings.yes;
                        }
                        else
                        {
                            isWindowed = Strings.no;
                        }
                    }
                    Strings.currentLanguageString = Strings.languages[languageIndex];
                }
            }

            // Left steps backward; index 0 wraps to Length − 1.
            if ((Input.GetAxis("Horizontal") < -0.5f && !joystickDead) || Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(Inputs.keyLeft))
            {
                if (canSelect)
                {
                    AudioWrapper.PostEvent("Play_sfx_ui_menu_move_left_right", gameObject);
                    joystickDead = true;
                    if (selectionNumber == 1)
                    {
                        resolutionIndex--;
                        if (resolutionIndex < 0)
                        {
                            resolutionIndex = Screen.resolutions.Length - 1;
                        }
                    }
                    else if (selectionNumber == 2) {
                        languageIndex--;
                        if (languageIndex < 0)
                        {
                            languageIndex = Strings.languages.Length - 1;
                        }
                    }
                    else if (selectionNumber == 3)
                    {
                        if (UserData.antiAliasing) {
                            UserData.antiAliasing = false;
                        } else {
                            UserData.antiAliasing = true;
                        }
                    }
                    else if (selectionNumber == 4)
                    {
                        if (isWindowed == Strings.no)
                        {
                            isWindowed = Strings.yes;
                        }
                        else
                        {
                            isWindowed = Strings.no;
                        }
                    }
                }
            }
            // Keeps the chosen language name in Strings.currentLanguageString on every Settings
            // frame. ApplySettings passes it to Strings.SetLanguage.
            Strings.currentLanguageString = Strings.languages[languageIndex];
        }
        // Select is acted on only while `canSelect` is true, and the current screen decides what
        // it does.
        if (Inputs.GetSelectKeyAndSetInputType())
        {
            if (canSelect)
            {
                switch (screenState)
                {
                    // Play opens the slots with four rows. Settings first seeds `isWindowed` from
                    // the current full-screen flag and allows six rows. Exit quits the
                    // application.
                    case ScreenState.Main:
                        AudioWrapper.PostEvent("Play_sfx_ui_menu_select", gameObject);
                        if (selectionNumber == 1)
                        {
                            maxSelectionNumber = 4;
                            screenState = ScreenState.SelectingSaveSlots;
                            StartCoroutine(DrawSelectSavedGame());
                        }
                        else if (selectionNumber == 2)
                        {
                            if (Screen.fullScreen)
                            {
                                isWindowed = Strings.no;
                            }
                            else
                            {
                                isWindowed = Strings.yes;
                            }
                            maxSelectionNumber = 6;
                            screenState = ScreenState.Settings;
                            StartCoroutine(DrawSettings());
                        }
                        else if (selectionNumber == 3)
                        {
                            screenState = ScreenState.Credits;
                            StartCoroutine(DrawCredits());
                        }
                        else if (selectionNumber == 4)
                        {
                            Application.Quit();
                        }
                        else if (selectionNumber == 5)
                        {
                            Samus.wakingUp = true;
                            AudioWrapper.PostEvent("MainMenu_Stop", gameObject);
                            Application.LoadLevel("Level2");
                        }
                        else
                        {
                            Samus.wakingUp = true;
                            AudioWrapper.PostEvent("MainMenu_Stop", gameObject);
                            Application.LoadLevel("Level3");
                        }
                        break;
                    case ScreenState.SelectingSaveSlots:
                        AudioWrapper.PostEvent("Play_sfx_ui_menu_select", gameObject);
                        // Back returns to Main fully drawn.
                        if (selectionNumber == 4)
                        {
                            screenState = ScreenState.Main;
                            state = 4;
                            selectionNumber = 1;
                            menuLine1.myString = Strings.LoadingMainMenu;
                        }
                        else
                        {
                            // An empty slot has no Continue, so any earlier toggle to Start New is
                            // undone here.
                            if ((selectionNumber == 1 && !SaveManager.hasSlot1SaveData) || (selectionNumber == 2 && !SaveManager.hasSlot2SaveData) || (selectionNumber == 3 && !SaveManager.hasSlot3SaveData))
                            {
                                horizSelection = 1;
                            }
                            // The slot is fixed before every path so the new or loaded game
                            // uses it.
                            SaveManager.saveSlot = selectionNumber;
                            // Start New on a slot that has data asks for confirmation first.
                            if (horizSelection == 2)
                            {
                                screenState = ScreenState.ConfirmStartNew;
                                StartCoroutine(DrawConfirmStartNew());
                            }
                            else
                            {
                                // Continue on an empty slot starts a new game through brightness
                                // setup. Otherwise the "-1" marker routes FadeAndLoadLevel to
                                // SaveManager.Load, and selection 0 matches no row.
                                if ((selectionNumber == 1 && !SaveManager.hasSlot1SaveData) || (selectionNumber == 2 && !SaveManager.hasSlot2SaveData) || (selectionNumber == 3 && !SaveManager.hasSlot3SaveData))
                                {
                                    screenState = ScreenState.BrightnessAdjust;
                                    StartCoroutine(DrawBrightnessAdjust());
                                }
                                else
                                {
                                    selectionNumber = 0;
                                    levelToLoad = "-1";
                                    screenState = ScreenState.LoadingGame;
                                    StartCoroutine(DrawLoadGame());
                                }
                            }
                        }
                        break;
                    case ScreenState.Settings:
                        // Apply runs as a coroutine and stays on Settings. Back restores the Main
                        // row limit of 4.
                        if (selectionNumber == 5)
                        {
                            StartCoroutine(ApplySettings());
                        }
                        else if (selectionNumber == 6)
                        {
                            screenState = ScreenState.Main;
                            state = 4;
                            maxSelectionNumber = 4;
                            selectionNumber = 1;
                            menuLine1.myString = Strings.LoadingMainMenu;
                        }
                        break;
                    case ScreenState.ConfirmStartNew:
                        AudioWrapper.PostEvent("Play_sfx_ui_menu_select", gameObject);
                        if (selectionNumber == 2)
                        {
                            // Yes goes on to brightness and then a new game in the chosen slot.
                            screenState = ScreenState.BrightnessAdjust;
                            StartCoroutine(DrawBrightnessAdjust());
                        }
                        else if (selectionNumber == 1)
                        {
                            screenState = ScreenState.SelectingSaveSlots;
                            state = 4;
                            horizSelection = 1;
                            selectionNumber = 1;
                            menuLine1.myString = Strings.LoadingSavedData;
                        }
                        break;
                    // Stores the final brightness, hides `circles` and starts the new-game screen.
                    case ScreenState.BrightnessAdjust:
                        AudioWrapper.PostEvent("Play_sfx_ui_menu_select", gameObject);
                        screenState = ScreenState.StartNewGameFresh;
                        StartCoroutine(DrawStartGameFresh());
                        UserData.brightness = brightness.brightness;
                        circles.enabled = false;
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Sets full-screen first, then a frame later applies the chosen resolution with that flag.
    /// After another frame it saves the resolution, rescales the GUI, rebuilds both render targets
    /// at the new screen size and applies the language. The yields give each display change a frame
    /// before the next step reads the screen size.
    /// </summary>
    IEnumerator ApplySettings()
    {
        if (isWindowed == Strings.yes) {
            Screen.fullScreen = false;
        }
        else
        {
            Screen.fullScreen = true;
        }
        yield return null;
        Screen.SetResolution(Screen.resolutions[resolutionIndex].width, Screen.resolutions[resolutionIndex].height, Screen.fullScreen);
        yield return null;
        SaveManager.SaveResolution();

        GlobalGUI.instance.ResizeGUI();
		
		m_TargetTexture = new RenderTexture(Screen.width, Screen.height, 24);
		m_TargetTexture2 = new RenderTexture(Screen.width, Screen.height, 24);
		mat2.SetTexture("_MainTex", m_TargetTexture);
		matBrightness.SetTexture("_MainTex", brightnessAdjustImage);
        Strings.SetLanguage(Strings.currentLanguageString);
    }

    /// <summary>
    /// Timeline from 0: at 0 s the header types, at 1.5 s the ellipsis types, at 2.5 s the box
    /// appears, and at 3.0 s the options appear and input opens. It raises `state` from its current
    /// value, which is 0 when Start calls it.
    /// </summary>
    IEnumerator DrawMainMenu()
    {
        AudioWrapper.PostEvent("MainMenu_DrawMain", gameObject);
		
        canSelect = false;
        state++;
        elipsis.myString = ">";
        StartCoroutine(TextTyper.Type(Strings.RunTheFall, menuLine1, 0.02f));
        yield return new WaitForSeconds(1.5f);
        state++;
        StartCoroutine(TextTyper.Type("...", elipsis, 0.05f));
        yield return new WaitForSeconds(1f);
        state++;
        yield return new WaitForSeconds(0.5f);
        state++;
        canSelect = true;
    }

    /// <summary>
    /// Resets `state` and the cursor, types the header, and after 2.5 seconds raises `state` twice
    /// in one frame, so the slot boxes and Back appear together.
    /// </summary>
    IEnumerator DrawSelectSavedGame()
    {
        AudioWrapper.PostEvent("MainMenu_DrawSelectSave", gameObject);
        state = 0;
        selectionNumber = 1;
        horizSelection = 1;
        canSelect = false;
        state++;
        loadingSavedData.myString = ">";
        elipsis.myString = ">";
        StartCoroutine(TextTyper.Type(Strings.LoadingSavedData, loadingSavedData, 0.02f));
        yield return new WaitForSeconds(1.5f);
        state++;
        StartCoroutine(TextTyper.Type("...", elipsis, 0.05f));
        yield return new WaitForSeconds(1f);
        state++;
        state++;
        canSelect = true;
    }

    /// <summary>
    /// Input stays closed for the whole sequence. After the header (2 s) and the ellipsis (1 s),
    /// the fade and load begin.
    /// </summary>
    IEnumerator DrawLoadGame()
    {
        AudioWrapper.PostEvent("MainMenu_DrawLoadGame", gameObject);
        canSelect = false;
        state = 0;
        state++;
        loadingGame1.myString = ">";
        elipsis.myString = ">";
        StartCoroutine(TextTyper.Type(Strings.LoadingSavedGame, loadingGame1, 0.02f));
        yield return new WaitForSeconds(2f);
        state++;
        StartCoroutine(TextTyper.Type("...", elipsis, 0.05f));
        yield return new WaitForSeconds(1f);
        StartCoroutine(FadeAndLoadLevel());
    }

    /// <summary>
    /// Sets `levelToLoad` to a scene name so FadeAndLoadLevel loads it, even after the "-1" marker.
    /// The saving text starts at 2 seconds and the load at 8 seconds.
    /// </summary>
    IEnumerator DrawStartGameFresh()
    {
        AudioWrapper.PostEvent("MainMenu_DrawStartGameFresh", gameObject);
        startingGame1.myString=">";
        elipsis.myString = string.Empty;
        canSelect = false;
        state = 0;
        levelToLoad = "Intro_Adjusted";
        state++;
        elipsis.myString=">";
        StartCoroutine(TextTyper.Type(Strings.StartingNewGame, startingGame1, 0.02f));
        yield return new WaitForSeconds(2f);
        StartCoroutine(DrawSaveString());
        state++;
        StartCoroutine(TextTyper.Type("...", elipsis, 0.05f));
        yield return new WaitForSeconds(6f);
        StartCoroutine(FadeAndLoadLevel());
    }

    string savingString;
    /// <summary>
    /// Every 0.5 seconds it adds a dot up to three, then goes back to none. It stops after 14
    /// steps, about 7 seconds, ending on two dots, since steps 4, 8 and 12 reset the text.
    /// Resetting `t` to 0 drops any overshoot past 0.5.
    /// </summary>
    IEnumerator DrawSaveString() {
        savingString = Strings.saving;
        float t=0;
        int c=0;
        while (c < 14) {
            t += Time.deltaTime;
            if (t >= 0.5f) {
                c++;
                t=0;
                if (savingString != Strings.saving + "...") {
                    savingString += ".";
                }else{
                    savingString=Strings.saving;
                }
            }
            yield return null;
        }
    }

    /// <summary>
    /// Sets `state` to 1 directly, then reaches 3 after two seconds, when the No/Yes rows appear
    /// with No selected.
    /// </summary>
    IEnumerator DrawConfirmStartNew()
    {
        AudioWrapper.PostEvent("MainMenu_DrawConfirmStartNew", gameObject);
        canSelect = false;
        state = 1;
        levelToLoad = "Intro_Adjusted";
        elipsis.myString = ">";
        StartCoroutine(TextTyper.Type(Strings.SavedDataFound, startingGame1, 0.02f));
        yield return new WaitForSeconds(1f);
        state++;
        StartCoroutine(TextTyper.Type("...", elipsis, 0.05f));
        yield return new WaitForSeconds(1f);
        state++;
        selectionNumber = 1;
        canSelect=true;
    }

    /// <summary>
    /// Reads the current resolution and language indexes before the rows become visible, so they
    /// show the live values.
    /// </summary>
    IEnumerator DrawSettings()
    {
        GetCurrentSettingIndexes();
        AudioWrapper.PostEvent("MainMenu_DrawSettings", gameObject);
        canSelect = false;
        state = 1;
        levelToLoad = "Intro_Adjusted";
        settings.myString = ">";
        elipsis.myString = ">";
        StartCoroutine(TextTyper.Type(Strings.Settings, settings, 0.02f));
        yield return new WaitForSeconds(1f);
        state++;
        StartCoroutine(TextTyper.Type("...", elipsis, 0.05f));
        yield return new WaitForSeconds(1f);
        state++;
        selectionNumber = 1;
        canSelect = true;
    }

    /// <summary>
    /// Builds the credit list only on the first visit and scrolls back to the top on every visit.
    /// </summary>
    IEnumerator DrawCredits()
    {
        AudioWrapper.PostEvent("MainMenu_DrawCredits", gameObject);
		
        if (credits == null)
        {
            BuildCredits();
        }
        
        credits1.myString = ">";
        creditStartIndex = 0;
        canSelect = false;
        state = 1;
        elipsis.myString = ">";
        StartCoroutine(TextTyper.Type(Strings.LoadingCredits, credits1, 0.02f));
        yield return new WaitForSeconds(1f);
        state++;
        StartCoroutine(TextTyper.Type("...", elipsis, 0.05f));
        yield return new WaitForSeconds(1f);
        state++;
        canSelect = true;
    }

    /// <summary>
    /// Loads the CreditsDump text resource. If it is missing, the cast gives null and reading text
    /// throws. The fixed entries come first: headers flagged true, names, and blank spacer lines.
    /// Each dump line follows. The three tier words become a header between blank lines; any other
    /// line, blank ones included, is added as a name.
    /// </summary>
    void BuildCredits()
    {
        TextAsset creditDump = Resources.Load("CreditsDump") as TextAsset;
        // Split only on '\n'. Lines are compared exactly, so a tier word followed by a carriage
        // return or spaces is added as a plain name.
        string[] names = creditDump.text.Split('\n');
        credits = new List<EmotionalString>();
        credits.Add(new EmotionalString("Direction, Art, and Programming", true));
        credits.Add(new EmotionalString("Alex Morrow"));
        credits.Add(new EmotionalString(""));
        credits.Add(new EmotionalString("Sound Design", true));
        credits.Add(new EmotionalString("Casey Lindqvist"));
        credits.Add(new EmotionalString(""));
        credits.Add(new EmotionalString("Writing, Voice Direction",true));
        credits.Add(new EmotionalString("Jordan Pike"));
        credits.Add(new EmotionalString(""));
        credits.Add(new EmotionalString("Contributing Animator", true));
        credits.Add(new EmotionalString("Sam Oakes"));
        credits.Add(new EmotionalString(""));
        credits.Add(new EmotionalString("A.R.I.D", true));
        credits.Add(new EmotionalString("Riley Tanaka"));
        credits.Add(new EmotionalString(""));
        credits.Add(new EmotionalString("Mainframe AI", true));
        credits.Add(new EmotionalString("Morgan Hale"));
        credits.Add(new EmotionalString(""));
        credits.Add(new EmotionalString("Caretaker",true));
        credits.Add(new EmotionalString("Drew Castell"));
        credits.Add(new EmotionalString(""));
        credits.Add(new EmotionalString("Damaged A.R.I.D, Security Droid",true));
        credits.Add(new EmotionalString("Robin Keller"));
        credits.Add(new EmotionalString(""));
        credits.Add(new EmotionalString("Wooden People",true));
        credits.Add(new EmotionalString("Taylor Brennan"));
        credits.Add(new EmotionalString(""));
        credits.Add(new EmotionalString("Voice Recording",true));
        credits.Add(new EmotionalString("Avery Quinn"));
        credits.Add(new EmotionalString(""));
        credits.Add(new EmotionalString("Voices Recorded At", true));
        credits.Add(new EmotionalString("Example Sound Studio"));
        credits.Add(new EmotionalString(""));
        credits.Add(new EmotionalString("Associate Producers",true));
        credits.Add(new EmotionalString("Parker Wells"));
        credits.Add(new EmotionalString("Jamie Rowe"));
        credits.Add(new EmotionalString(""));
        credits.Add(new EmotionalString("Linux Port Consultant", true));
        credits.Add(new EmotionalString("Chris \"Tinker\" Dalton"));
        credits.Add(new EmotionalString(""));
        credits.Add(new EmotionalString("Spanish Translation", true));
        credits.Add(new EmotionalString("Pat Moreno (@example_user1)"));
        credits.Add(new EmotionalString(""));
        credits.Add(new EmotionalString("French Translation", true));
        credits.Add(new EmotionalString("Lee Fontaine"));
        credits.Add(new EmotionalString(""));
        credits.Add(new EmotionalString("Italian Translation", true));
        credits.Add(new EmotionalString("Dana Rossetti (@example_user2)"));
        credits.Add(new EmotionalString(""));
        credits.Add(new EmotionalString("German Translation", true));
        credits.Add(new EmotionalString("Kim Vogel"));
        credits.Add(new EmotionalString(""));
        credits.Add(new EmotionalString("Social Media Consultant / Lobby Video / Girlfriend", true));
        credits.Add(new EmotionalString("Elliot Marsh"));
        credits.Add(new EmotionalString(""));
        credits.Add(new EmotionalString("Special thanks", true));
        credits.Add(new EmotionalString("Terry Holt"));
        credits.Add(new EmotionalString("Blake Morrow"));
        credits.Add(new EmotionalString("Glen Holt"));
        credits.Add(new EmotionalString("Noel Becker"));
        credits.Add(new EmotionalString("Reese Larkin"));
        credits.Add(new EmotionalString("Sky Fenwick"));
        credits.Add(new EmotionalString("Dale Barker"));
        credits.Add(new EmotionalString("Frankie Doyle"));
        credits.Add(new EmotionalString("Jesse Corbin"));
        credits.Add(new EmotionalString("Shawn Lemaire"));
        credits.Add(new EmotionalString("Kerry Ashby-Vance"));
        credits.Add(new EmotionalString("Lou Kendrick"));
        foreach (string line in names)
        {
            if (line == "Gold")
            {
                credits.Add(new EmotionalString(""));
                credits.Add(new EmotionalString("Kickstarter Backers, Gold", true));
                credits.Add(new EmotionalString(""));
            }
            else if (line == "Silver")
            {
                credits.Add(new EmotionalString(""));
                credits.Add(new EmotionalString("Kickstarter Backers, Silver", true));
                credits.Add(new EmotionalString(""));
            }
            else if (line=="Bronze")
            {
                credits.Add(new EmotionalString(""));
                credits.Add(new EmotionalString("Kickstarter Backers, Bronze", true));
                credits.Add(new EmotionalString(""));
            }
            else
            {
                credits.Add(new EmotionalString(line));
            }
        }
    }

    /// <summary>
    /// Types the header and ellipsis over two seconds, then shows the slider and enables `circles`
    /// as input opens.
    /// </summary>
    IEnumerator DrawBrightnessAdjust() {
        AudioWrapper.PostEvent("MainMenu_DrawBrightness", gameObject);
        canSelect = false;
        state = 1;
        elipsis.myString = ">";
        StartCoroutine(TextTyper.Type(Strings.LoadingBrightness, brightness1, 0.02f));
        yield return new WaitForSeconds(1f);
        state++;
        StartCoroutine(TextTyper.Type("...", elipsis, 0.05f));
        yield return new WaitForSeconds(1f);
        state++;
        circles.enabled = true;
        canSelect = true;
    }

    /// <summary>
    /// Fades out over one second. A scene name waits 1.5 seconds, hides `circles`, sets the static
    /// wakingUp flag and loads the scene. The "-1" marker waits one second, clears that flag and
    /// hands over to SaveManager.Load.
    /// </summary>
    IEnumerator FadeAndLoadLevel()
    {
        FadeInOut.instance.FadeOut(1f);
        if (levelToLoad != "-1")
        {
            yield return new WaitForSeconds(1.5f);
            circles.enabled = false;
            state++;
            Samus.wakingUp=true;
            AudioWrapper.PostEvent("MainMenu_Stop", gameObject);
            Application.LoadLevel(levelToLoad);
        }
        else
        {
            yield return new WaitForSeconds(1f);
            AudioWrapper.PostEvent("MainMenu_Stop", gameObject);
            Samus.wakingUp = false;
            SaveManager.Load();
        }

    }

    /// <summary>
    /// After a three-second pause, advances the credits by one line every 0.4 seconds until the
    /// last full window. It ends once the screen leaves Credits.
    /// </summary>
    IEnumerator ScrollCredits()
    {
        yield return new WaitForSeconds(3f);
        if (screenState == ScreenState.Credits)
        {
            while (screenState == ScreenState.Credits)
            {
                if (creditStartIndex + creditDisplayLength < credits.Count)
                {
                    creditStartIndex++;
                }
                yield return new WaitForSeconds(0.4f);
            }
        }
    }
}
