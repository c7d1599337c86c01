/*
 * Runs the in-game pause menu, drawn with immediate-mode GUI over a full-screen background while
 * gameplay is frozen through Time.timeScale = 0 and a disabled player component. EnableMe opens it
 * and DisableMe closes it. Each frame, Update reads input to move selectionNumber between 1 and
 * maxSelectionNumber and to act on select or back, while OnGUI draws the labels for the current
 * state. Update and OnGUI share state, selectionNumber, maxSelectionNumber and canSelect, and each
 * transition sets them together. The status screen and log conversations hand control back through
 * the public Exit methods.
 */
using UnityEngine;
using System.Collections;

public class InGameMenu : MonoBehaviour {

    /// <summary>
    /// Set in Awake; if several menus exist, the last one to wake owns this reference.
    /// </summary>
    public static InGameMenu instance;
    /// <summary>
    /// Picks both the label block OnGUI draws and how Update treats select; StatusScreen and
    /// Settings have no label block, so only the background shows.
    /// </summary>
    public State state;
    public enum State { Main, StatusScreen, Logs, Settings, ConfirmExit, ConfirmResetAudio }

    /// <summary>
    /// Stretched over the whole screen on every OnGUI call, beneath all labels.
    /// </summary>
    public Texture2D bg;
    public Texture2D layoutTemplate;




    /// <summary>
    /// Fraction of Screen.height used for header rows and log rows; at 1080 px high, 0.028 gives
    /// about 30.2 px per row.
    /// </summary>
    private float lineHeight = 0.028f;
    /// <summary>
    /// Fraction of Screen.height between option rows; at 1080 px this is 43.2 px.
    /// </summary>
    private float largeLineHeight = 0.04f;
    /// <summary>
    /// While false, OnGUI draws only the background and Update ignores navigation, select, back and
    /// the status key.
    /// </summary>
    private bool canSelect = true;
    /// <summary>
    /// Latch so one stick push moves one row. It is set past 0.5 and cleared only below 0.4, so the
    /// band between gives hysteresis.
    /// </summary>
    private bool joystickDead = false;
    /// <summary>
    /// One-based index of the highlighted row; 1 is the top row.
    /// </summary>
    private int selectionNumber = 1;
    /// <summary>
    /// Upper clamp for selectionNumber: 4 on the main menu, 2 on the confirm screen, and the log
    /// count plus 1 on the log list.
    /// </summary>
    private int maxSelectionNumber = 5;


    /// <summary>
    /// Position of the current language in Strings.languages, found in EnableMe.
    /// </summary>
    private int languageIndex;
    /// <summary>
    /// Real time since startup at the moment the menu opened.
    /// </summary>
    private float startTimer;


    
    void Awake () {
        instance = this;
    }
	


    /// <summary>
    /// Opens the menu: it pauses the player and time, sets the row count, hides the HUD and finds
    /// the language. selectionNumber is not reset here, so it relies on DisableMe having set it to
    /// 1.
    /// </summary>
    public void EnableMe () {
        state = State.Main;
        canSelect = true;

        startTimer = Time.realtimeSinceStartup;

        AudioWrapper.PostEvent("PressStart", gameObject);

        // Clears the pending transfer and disables the player component before time is frozen.
        Samus.instance.transferToNIS = false;
        Samus.instance.enabled = false;
        // A time scale of zero stops scaled time, so anything driven by it halts while the menu is
        // open.
        Time.timeScale = 0f;

        // Four rows match the four Main options drawn in OnGUI.
        maxSelectionNumber = 4;



        enabled = true;
        InGameHUD.instance.enabled = false;

        // Linear search: if no entry matches, languageIndex keeps its earlier value, and if
        // several match, the last one wins.
        for (int i = 0; i < Strings.languages.Length; i++) {
            if (Strings.currentLanguageString == Strings.languages[i]) languageIndex = i;
        }
    }
    /// <summary>
    /// Undoes EnableMe: it restores the player and time, resets the menu to Main at row 1, and
    /// clears the text writer.
    /// </summary>
    private void DisableMe () {
        AudioWrapper.PostEvent("ReturnToGame", gameObject);

        enabled = false;

        // A player left in the NIS state is put back to Idle so control is not stuck.
        if (Samus.state == Samus.State.NIS) {
            Samus.state = Samus.State.Idle;
        }

        Samus.instance.transferToNIS = false;
        Samus.instance.enabled = true;
        // Resetting here is what makes the next EnableMe start on the Continue row.
        selectionNumber = 1;
        Time.timeScale = 1f;
        state = State.Main;
        BlurryTextWriter.instance.Clear();

        // The HUD comes back only if the player can shoot, so it may stay hidden after closing.
        if (UserData.canShoot) {
            InGameHUD.instance.enabled = true;
        }
    }

	/// <summary>
	/// Draws the background and then the labels for the current state. All positions are fractions
	/// of the screen size, so the layout scales with resolution.
	/// </summary>
	public void OnGUI () {
	    GUI.skin = GlobalGUI.hudSkin;
	    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg);
	    GUI.depth = 0;


        // Nothing but the background is drawn during the 0.7 s ReDrawScreen delay or after the
        // status screen takes over.
        if (canSelect) {
            if (state == State.Main) {
                

                // Header is a divider, a prompt and a divider at 0.21, 0.238 and 0.266 of the
                // height; at 1080 px that is about 226.8, 257.0 and 287.3 px.
                GUI.Label(new Rect(0, Screen.height * 0.21f, Screen.width, Screen.height * 0.2f), "--------------------------------------------------------", "32Centered");
                GUI.Label(new Rect(0, Screen.height * 0.21f + Screen.height * lineHeight, Screen.width, Screen.height * 0.2f), Strings.makeYourSelection, "32Centered");
                GUI.Label(new Rect(0, Screen.height * 0.21f + Screen.height * lineHeight*2, Screen.width, Screen.height * 0.2f), "--------------------------------------------------------", "32Centered");

                   
                    // The highlighted option uses the "SelectedMenuOption" style and the others
                    // use the skin default. Rows sit at 0.369 + k·0.04 of the height; at 1080 px
                    // that is about 398.5, 441.7, 484.9 and 528.1 px.
                    if (selectionNumber == 1)
                        GUI.Label(new Rect(Screen.width*0.13f,Screen.height*(0.369f), Screen.width*0.3f, Screen.height*0.03f), ">" + Strings.continueGame, "SelectedMenuOption");
                    else
                        GUI.Label(new Rect(Screen.width * 0.13f, Screen.height * (0.369f), Screen.width * 0.3f, Screen.height * 0.03f), ">" + Strings.continueGame);

                    if (selectionNumber == 2)
                        GUI.Label(new Rect(Screen.width * 0.13f, Screen.height * (0.369f + largeLineHeight), Screen.width * 0.3f, Screen.height * 0.03f), ">" + Strings.status_PrimaryOperating, "SelectedMenuOption");
                    else
                        GUI.Label(new Rect(Screen.width * 0.13f, Screen.height * (0.369f + largeLineHeight), Screen.width * 0.3f, Screen.height * 0.03f), ">" + Strings.status_PrimaryOperating);

                    if (selectionNumber == 3)
                        GUI.Label(new Rect(Screen.width * 0.13f, Screen.height * (0.369f + largeLineHeight * 2), Screen.width * 0.3f, Screen.height * 0.03f), ">" + Strings.DataLogs, "SelectedMenuOption");
                    else
                        GUI.Label(new Rect(Screen.width * 0.13f, Screen.height * (0.369f + largeLineHeight*2), Screen.width * 0.3f, Screen.height * 0.03f), ">" + Strings.DataLogs);

                  

                    if (selectionNumber == 4)
                        GUI.Label(new Rect(Screen.width * 0.13f, Screen.height * (0.369f + largeLineHeight * 3), Screen.width * 0.3f, Screen.height * 0.03f), ">" + Strings.ExitToMenu, "SelectedMenuOption");
                    else
                        GUI.Label(new Rect(Screen.width * 0.13f, Screen.height * (0.369f + largeLineHeight * 3), Screen.width * 0.3f, Screen.height * 0.03f), ">" + Strings.ExitToMenu);
               
              

               
            } else if (state == State.Logs) {
                
                
                    // With no logs, only Back is drawn, and it is always highlighted whatever
                    // selectionNumber holds.
                    if (Inventory.viewedLogs.Count == 0) {
                        GUI.Label(new Rect(0, Screen.height * 0.21f, Screen.width, Screen.height * 0.2f), "--------------------------------------------------------", "32Centered");
                        GUI.Label(new Rect(0, Screen.height * 0.21f + Screen.height * lineHeight, Screen.width, Screen.height * 0.2f), Strings.NotCollectedLogs, "32Centered");
                        GUI.Label(new Rect(0, Screen.height * 0.21f + Screen.height * lineHeight * 2, Screen.width, Screen.height * 0.2f), "--------------------------------------------------------", "32Centered");

                        GUI.Label(new Rect(Screen.width * 0.13f, Screen.height * (0.369f), Screen.width * 0.17f, Screen.height * 0.03f), ">" + Strings.back, "SelectedMenuOption");
                    } else {

                        GUI.Label(new Rect(0, Screen.height * 0.21f, Screen.width, Screen.height * 0.2f), "--------------------------------------------------------", "32Centered");
                        GUI.Label(new Rect(0, Screen.height * 0.21f + Screen.height * lineHeight, Screen.width, Screen.height * 0.2f), Strings.makeYourSelection, "32Centered");
                        GUI.Label(new Rect(0, Screen.height * 0.21f + Screen.height * lineHeight * 2, Screen.width, Screen.height * 0.2f), "--------------------------------------------------------", "32Centered");

                        // Log rows step by lineHeight, while the Back row steps by largeLineHeight
                        // times the count. With 3 logs, the rows sit at 0.369, 0.397 and 0.425,
                        // and Back sits at 0.489.
                        for (int i = 0; i < Inventory.viewedLogs.Count; i++) {
                            if (selectionNumber == i + 1)
                                GUI.Label(new Rect(Screen.width * 0.13f, Screen.height * (0.369f) + Screen.height * lineHeight * i, Screen.width * 0.5f, Screen.height * 0.03f), ">" + Inventory.viewedLogs[i].logName, "SelectedMenuOption");
                            else
                                GUI.Label(new Rect(Screen.width * 0.13f, Screen.height * (0.369f) + Screen.height * lineHeight * i, Screen.width * 0.5f, Screen.height * 0.03f), ">" + Inventory.viewedLogs[i].logName);
                        }
                        // Back is row Count + 1, the same value Update sets as maxSelectionNumber
                        // for this screen.
                        if (selectionNumber == Inventory.viewedLogs.Count + 1)
                            GUI.Label(new Rect(Screen.width * 0.13f, Screen.height * (0.369f + largeLineHeight * Inventory.viewedLogs.Count), Screen.width * 0.17f, Screen.height * 0.03f), ">" + Strings.back, "SelectedMenuOption");
                        else
                            GUI.Label(new Rect(Screen.width * 0.13f, Screen.height * (0.369f + largeLineHeight * Inventory.viewedLogs.Count), Screen.width * 0.17f, Screen.height * 0.03f), ">" + Strings.back);
                    }
            } else if (state == State.ConfirmExit) {

                // The second divider uses lineHeight * 3, which leaves a blank row below the
                // longer warning text.
                GUI.Label(new Rect(0, Screen.height * 0.21f, Screen.width, Screen.height * 0.2f), "--------------------------------------------------------", "32Centered");
                GUI.Label(new Rect(0, Screen.height * 0.21f + Screen.height * lineHeight, Screen.width, Screen.height * 0.2f), Strings.AreYouSureLoseUnsavedProgress, "32Centered");
                GUI.Label(new Rect(0, Screen.height * 0.21f + Screen.height * lineHeight * 3, Screen.width, Screen.height * 0.2f), "--------------------------------------------------------", "32Centered");

                if (selectionNumber == 1)
                    GUI.Label(new Rect(Screen.width * 0.13f, Screen.height * (0.369f), Screen.width * 0.3f, Screen.height * 0.03f), ">" + Strings.NoReturnToGame, "SelectedMenuOption");
                else
                    GUI.Label(new Rect(Screen.width * 0.13f, Screen.height * (0.369f), Screen.width * 0.3f, Screen.height * 0.03f), ">" + Strings.NoReturnToGame);

                if (selectionNumber == 2)
                    GUI.Label(new Rect(Screen.width * 0.13f, Screen.height * (0.369f + largeLineHeight), Screen.width * 0.3f, Screen.height * 0.03f), ">" + Strings.YesExit, "SelectedMenuOption");
                else
                    GUI.Label(new Rect(Screen.width * 0.13f, Screen.height * (0.369f + largeLineHeight), Screen.width * 0.3f, Screen.height * 0.03f), ">" + Strings.YesExit);


             

            } else if (state == State.ConfirmResetAudio) {
                // Same header as the exit confirmation, with narrower option widths. In Update,
                // row 1 returns to Main and row 2 clears audioOnGamepad and reloads the level.
                GUI.Label(new Rect(0, Screen.height * 0.21f, Screen.width, Screen.height * 0.2f), "--------------------------------------------------------", "32Centered");
                GUI.Label(new Rect(0, Screen.height * 0.21f + Screen.height * lineHeight, Screen.width, Screen.height * 0.2f), Strings.AreYouSureLoseUnsavedProgress, "32Centered");
                GUI.Label(new Rect(0, Screen.height * 0.21f + Screen.height * lineHeight * 3, Screen.width, Screen.height * 0.2f), "--------------------------------------------------------", "32Centered");

                if (selectionNumber == 1)
                    GUI.Label(new Rect(Screen.width * 0.13f, Screen.height * (0.369f), Screen.width * 0.2f, Screen.height * 0.03f), ">" + Strings.NoReturnToGame, "SelectedMenuOption");
                else
                    GUI.Label(new Rect(Screen.width * 0.13f, Screen.height * (0.369f), Screen.width * 0.2f, Screen.height * 0.03f), ">" + Strings.NoReturnToGame);

                if (selectionNumber == 2)
                    GUI.Label(new Rect(Screen.width * 0.13f, Screen.height * (0.369f + largeLineHeight), Screen.width * 0.17f, Screen.height * 0.03f), ">" + Strings.YesExit, "SelectedMenuOption");
                else
                    GUI.Label(new Rect(Screen.width * 0.13f, Screen.height * (0.369f + largeLineHeight), Screen.width * 0.17f, Screen.height * 0.03f), ">" + Strings.YesExit);

            }
        }

        
    }




    private void Main () {
    }
    private void Logs () {
    }
    private void Settings () {
    }
    private void ConfirmExit () {
    }




    /// <summary>
    /// Unity calls Update only while this component is enabled. In the StatusScreen state all input
    /// is ignored here, so another component drives the screen until it calls back.
    /// </summary>
    void Update() {
        if (state != State.StatusScreen) {
            // Because && binds tighter than ||, a key press moves the cursor even while the stick
            // latch is set; only the stick is gated by joystickDead.
            if (Inputs.GetAxisVertical() > 0.5f && !joystickDead || Inputs.GetKeyDown(Inputs.keyUp)) {
                if(canSelect) {
                    joystickDead = true;

                    selectionNumber--;

                    

                    // Clamped rather than wrapped, so pressing up on row 1 stays on row 1.
                    if (selectionNumber < 1) selectionNumber = 1;
                }
            }
            if (Inputs.GetAxisVertical() < -0.5f && !joystickDead || Inputs.GetKeyDown(Inputs.keyDown)) {
                if(canSelect) {
                    joystickDead = true;

                    selectionNumber++;

                    

                    if (selectionNumber > maxSelectionNumber) selectionNumber = maxSelectionNumber;
                }
            }
            // Releasing the stick toward the centre re-arms it for the next step.
            if (joystickDead && Mathf.Abs(Inputs.GetAxisVertical()) < 0.4f) joystickDead = false;





            // Select acts on the highlighted row of the current state; the method call comes
            // before canSelect, so it runs every frame.
            if (Inputs.GetSelectKeyAndSetInputType() && canSelect) {
                switch (state) {
                    case State.Main:
                        switch (selectionNumber) { 
                            case 1:
                                DisableMe();
                                break;
                            case 2:
                                // Hands control to StatusScreen. canSelect stays false until
                                // ExitStatusScreen runs ReDrawScreen.
                                BlurryTextWriter.instance.WriteLine(1, Strings.RunOSKernal, false);
                                state = State.StatusScreen;
                                canSelect = false;
                                StatusScreen.instance.enabled = true;
                                break;
                            case 3:
                                BlurryTextWriter.instance.WriteLine(1, Strings.RunLogView, false);
                                // ReDrawScreen sets canSelect false again and restores it after
                                // the delay.
                                state = State.Logs;
                                selectionNumber = 1;
                                canSelect = false;

                                // One row per viewed log plus one for Back.
                                maxSelectionNumber = Inventory.viewedLogs.Count + 1;
                                ReDrawScreen();
                                break;
                            // Opens the exit confirmation with row 1 (return to game) highlighted,
                            // so a stray select does not exit.
                            case 4:
                                selectionNumber = 1;
                                state = State.ConfirmExit;
                                maxSelectionNumber = 2;
                                BlurryTextWriter.instance.WriteLine(1, Strings.Exit, false);
                                ReDrawScreen();
                                break;
                        }
                        break;

                    case State.Logs:
                        // An empty list, or the Back row, returns to Main; any other row opens log
                        // number selectionNumber - 1 in the zero-based list.
                        if (Inventory.viewedLogs.Count == 0 || selectionNumber == Inventory.viewedLogs.Count + 1) {
                            ReturnToMainMenu();
                        } else {
                            Inventory.viewedLogs[selectionNumber - 1].EnableConversation();

                            // Switching to StatusScreen makes Update ignore input until
                            // ExitLogView sets Logs again.
                            state = State.StatusScreen;
                        }
                        
                        break;

                    case State.Settings:
                        break;
                    

                    case State.ConfirmExit:

                        if (selectionNumber == 1) {
                            ReturnToMainMenu();
                        }

                        if (selectionNumber == 2) {
                            // Row 2 loads the "MainMenu" scene directly.
                            Application.LoadLevel("MainMenu");
                        }
                        break;

                    case State.ConfirmResetAudio:
                        if (selectionNumber == 1) {
                            ReturnToMainMenu();
                        }

                        if (selectionNumber == 2) {
                            UserData.audioOnGamepad = false;

                            // Reloads the current scene through LoadingScreen after turning off
                            // gamepad audio.
                            LoadingScreen.LoadLevel(Application.loadedLevelName);
                        }
                        break;
                }
            }
            // Back closes the menu from Main and leaves the log list for Main; other states ignore
            // it.
            if (Inputs.GetKeyDown(Inputs.keyBack) && canSelect) {
                switch (state) {
                    case State.Main:
                        DisableMe();
                        break;
                    case State.Logs:
                        ReturnToMainMenu();
                        break;
                }
            }


            // The status key closes the menu from any state that still reads input.
            if (Inputs.GetKeyDown(Inputs.keyStatusScreen) && canSelect) {
                DisableMe();
            }
        }
    }



    /// <summary>
    /// Resets cursor, state and row count for Main, then blocks input for the redraw delay.
    /// </summary>
    private void ReturnToMainMenu () {
        BlurryTextWriter.instance.WriteLine(1, Strings.RunMainMenu, false);
        selectionNumber = 1;
        state = State.Main;
        maxSelectionNumber = 4;
        ReDrawScreen();
    }

    private void ReDrawScreen () {
        StartCoroutine(_ReDrawScreen());
    }

    /// <summary>
    /// Blocks input for 0.7 s using TimeGauge.WaitForSecondsInRealTime, since scaled time is
    /// stopped. Yielding the inner coroutine makes this one wait for it to finish.
    /// </summary>
    private IEnumerator _ReDrawScreen () {
        canSelect = false;

        yield return StartCoroutine(TimeGauge.WaitForSecondsInRealTime(0.7f));

     
        canSelect = true;
    }

    /// <summary>
    /// Called when a log closes. selectionNumber and maxSelectionNumber are untouched, so the
    /// cursor stays on the log just read, and input returns with no delay.
    /// </summary>
    public void ExitLogView () {
        state = State.Logs;
        canSelect = true;
    }

    /// <summary>
    /// Called when the status screen closes. maxSelectionNumber is still 4 from Main, and row 2 is
    /// highlighted because that is the Status option.
    /// </summary>
    public void ExitStatusScreen () {
        state = State.Main;
        selectionNumber = 2;
        ReDrawScreen();
    }

    /// <summary>
    /// Lets the status screen close the whole menu and resume play directly.
    /// </summary>
    public void ExitBackToGameFromStatusScreen() {
        DisableMe();
    }
}
