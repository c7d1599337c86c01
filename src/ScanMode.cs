/*
 * Drives a joystick-steered on-screen cursor for examining the scene, with a slide-up inventory
 * bar, item selection, a way into puzzle mode and a short tutorial sequence. Update reads input,
 * moves and clamps the cursor, builds the tooltip and puzzle icon rectangles and advances tutorial
 * state. OnGUI then draws from those same fields in the same frame, so rectangles and tooltip
 * timestamps set in Update are what OnGUI tests against. Much of the state lives in public static
 * fields, so ShowText, the selected item and the tutorial flags can be reached without an
 * instance. Puzzle mode suspends all of this except the back key and the cursor drawing.
 */
using System.Collections;
using UnityEngine;

public class ScanMode : MonoBehaviour
{
    public static ScanMode instance;

    public Texture2D puzzleIcon; //icon for puzzlemode
    public Texture2D puzzleIconH; //icon for puzzlemode
    public GameObject cameras;
    /// <summary>
    /// True while the puzzle view is open; Update then only watches for the back key, and OnGUI
    /// draws only the cursor.
    /// </summary>
    bool puzzleMode = false;

    public Texture2D scanIcon;
    public Texture2D activeScanIcon;

    float horizontalJoystickInput;
    float verticalJoystickInput;

    public static float xPos;
    public static float yPos;

    public static Vector2 point;

    /// <summary>
    /// Height in pixels of the inventory bar, the farthest inventoryOffset slides to, and the zone
    /// that keeps the bar open.
    /// </summary>
    int inventorySize = 100;

    static bool showingText;
    static float showTextTime;
    static string textToShow;

    /// <summary>
    /// Pixels the inventory bar currently sits above the bottom edge, from 0 (hidden) to
    /// inventorySize.
    /// </summary>
    float inventoryOffset;

    int inventoryItemOffset;
    public static Item selectedItem;
    Item hoveredItem;

    public string toolTip = "";

    public static bool useMode;

    Texture2D actionButton;

    public static bool inTutorial = true;

    Rect toolTipRect;
    /// <summary>
    /// Set to Time.time on any frame the cursor hovers something; OnGUI shows the tooltip only
    /// while it still equals Time.time, so the tip vanishes on the first frame without hovering.
    /// </summary>
    public float toolTipTime; //time toolTip should display
    bool toolTipFlip; //check if the window should flip to the other side
    public enum TutorialState { FirstTime, LearningAboutMeaningfulPoints, LearningAboutMeaningfulPoints2, Exiting, Void, Finished }
    /// <summary>
    /// Read together with inTutorial: Void keeps the normal UI visible while a tutorial is pending,
    /// and the three learning states each show a panel.
    /// </summary>
    public static TutorialState tutorialState;

    Rect puzzleIconRect;

    void Start()
    {
        instance = this;
        // Loaded once and drawn inside the "Press ... to continue" tutorial prompts.
        actionButton = Resources.Load("ControllerButtons/XBox/xboxControllerButtonX") as Texture2D;
        activeScanIcon = scanIcon;
        xPos = Screen.width / 2;
        yPos = Screen.width / 2;
    }

    void Update()
    {
        horizontalJoystickInput = Inputs.GetAxisHorizontal();
        verticalJoystickInput = Inputs.GetAxisVertical();
        // Dead zone of 0.01; full deflection moves 5000 pixels per second, so 0.5 at 60 fps moves
        // about 42 pixels a frame.
        if (Mathf.Abs(horizontalJoystickInput) > .01f) xPos += horizontalJoystickInput * Time.deltaTime * 5000;
        // Negated because GUI y grows downward, so pushing up moves the cursor toward the top.
        if (Mathf.Abs(verticalJoystickInput) > .01f) yPos += verticalJoystickInput * -1 * Time.deltaTime * 5000;

        // Clamping keeps the cursor on screen, so every hit test below uses an on-screen point.
        if (yPos < 0) yPos = 0;
        else if (yPos > Screen.height) yPos = Screen.height;
        if (xPos < 0) xPos = 0;
        else if (xPos > Screen.width) xPos = Screen.width;

        point = new Vector2(xPos, yPos);

        // The tooltip box sits 2% of screen size right of and below the cursor and is 20% wide by
        // 10% high.
        toolTipRect = new Rect(xPos + Screen.width * 0.02f, yPos + Screen.height * 0.02f, Screen.width * 0.2f, Screen.height * 0.1f);
        toolTipFlip = false;
        // Near the right edge the box moves left by 1.2 widths: on a 1920 wide screen with the
        // cursor at 1700, x goes from 1738.4 to 1277.6, and OnGUI switches to the right-aligned
        // style.
        if (point.x > Screen.width * 0.8f)
        {
            toolTipRect.x -= toolTipRect.width * 1.2f;
            toolTipFlip = true;
        }

        if (!puzzleMode)
        {
            if (!inTutorial)
            {
                if (showingText)
                {
                    // Text stays up 0.02 seconds per character from ShowText, so a 50 character
                    // message lasts one second.
                    if (showTextTime + textToShow.Length * 0.2f * 0.1f < Time.time) showingText = false;
                }

                if (Inputs.GetKeyDown(Inputs.keyBack))
                {
                    activeScanIcon = scanIcon;
                    useMode = false;
                }

                // A closed bar opens only when the cursor reaches the bottom 25 pixels (100 / 4),
                // but an open bar stays open while the cursor is anywhere in the bottom 100.
                if (inventoryOffset == 0)
                {
                    if (yPos > Screen.height - inventorySize / 4)
					    inventoryOffset = Mathf.MoveTowards(inventoryOffset, inventorySize, Time.deltaTime * (10000));
                }
                else
                {
                    // At 10000 pixels per second a 60 fps frame steps about 167 pixels, more than
                    // inventorySize, so opening and closing finish in one frame at such rates.
                    if (yPos > Screen.height - inventorySize)
                        inventoryOffset = Mathf.MoveTowards(inventoryOffset, inventorySize, Time.deltaTime * (10000));
                    else
                        inventoryOffset = Mathf.MoveTowards(inventoryOffset, 0, Time.deltaTime * 10000);
                }

                // The puzzle icon rides on the bar: at offset 0 its top is 1% of screen height
                // below the bottom edge, off screen and unhoverable; at offset 100 on a 1080 high
                // screen its top is at 990.8. OnGUI draws with this same rectangle.
                puzzleIconRect = new Rect(Screen.width - Screen.width * 0.1f, Screen.height + Screen.height * 0.01f - inventoryOffset, Screen.width * 0.05f, Screen.width * 0.05f);
                if (puzzleIconRect.Contains(point))
                {
                    toolTip = "Meaningful experiences";
                    toolTipTime = Time.time;
                    // Entering puzzle mode hides the scene cameras, activates the Puzzle object
                    // and disables tutorial messages; LeavePuzzleMode reverses the first two.
                    if (Inputs.GetKeyDown(Inputs.keyActivate))
                    {
                        cameras.SetActive(false);
                        puzzleMode = true;
                        Puzzle.instance.gameObject.SetActive(true);
                        TutorialMessages.Disable();
                    }
                }
            }
            else //in the tutorial
            {
                // Each activate press advances one step: FirstTime to
                // LearningAboutMeaningfulPoints, then to LearningAboutMeaningfulPoints2, then to
                // Exiting with inTutorial cleared. Void has no branch, so presses do nothing until
                // the coroutine moves it on.
                if (tutorialState == TutorialState.FirstTime)
                {
                    if (Inputs.GetKeyDown(Inputs.keyActivate))
                    {
                        // With inTutorial cleared, the next frame takes the normal scan branch in
                        // Update and OnGUI; the new state matters again only once inTutorial is
                        // set.
                        inTutorial = false;
                        StartCoroutine(ShowScanTutorial());
                        tutorialState = TutorialState.LearningAboutMeaningfulPoints;
                    }
                }

                else if (tutorialState == TutorialState.LearningAboutMeaningfulPoints)
                {
                    if (Inputs.GetKeyDown(Inputs.keyActivate))
                    {
                        tutorialState = TutorialState.LearningAboutMeaningfulPoints2;
                    }
                }

                else if (tutorialState == TutorialState.LearningAboutMeaningfulPoints2)
                {
                    if (Inputs.GetKeyDown(Inputs.keyActivate))
                    {
                        inTutorial = false;
                        tutorialState = TutorialState.Exiting;
                    }
                }
            }
        }
        else
        {
            if (Inputs.GetKeyDown(Inputs.keyBack)) LeavePuzzleMode();
        }
    }

    /// <summary>
    /// Puzzle.instance must be set, as it is dereferenced here.
    /// </summary>
    public void LeavePuzzleMode()
    {
        cameras.SetActive(true);
        puzzleMode = false;
        Puzzle.instance.gameObject.SetActive(false);
        TutorialMessages.Disable();
    }

    IEnumerator ShowScanTutorial()
    {
        // After the gauged delay, the main tutorial message component is disabled only if the
        // state has reached Exiting by then; otherwise nothing happens.
        yield return new WaitForSeconds(TimeGauge.Gauge(5.0f));
        if (tutorialState == TutorialState.Exiting)
        {
            TutorialMessages.main.enabled = false;
        }
    }

    /// <summary>
    /// Leaves item-use mode exactly as the back key does; selectedItem keeps its last value.
    /// </summary>
    public void ExitUseMode()
    {
        activeScanIcon = scanIcon;
        useMode = false;
    }


    void OnGUI()
    {
        GUI.skin = GlobalGUI.mainSkin;
        if (!puzzleMode)
        {
            // Normal scan UI shows outside the tutorial and also in Void, which
            // DisplayMeaningfulPointsTutorialEnum uses as a pause before its panel appears.
            if (!inTutorial || tutorialState == TutorialState.Void)
            {
                if (showingText)
                {
                    GUI.Label(new Rect(Screen.width * 0.5f - Screen.width / 2, Screen.height * 0.5f + Screen.height * 0.2f, Screen.width, 50), textToShow, "TextBlueCenteredHuge");
                }

                // Bar and tab are drawn even when hidden; at offset 0 the box starts at the bottom
                // edge and only the tab, 10% of screen width wide and a fifth of that high, shows
                // above it.
                GUI.Box(new Rect(0, Screen.height - inventoryOffset, Screen.width, inventorySize), "", "InventoryWindow");
                var inventoryTabSize = Screen.width * 0.1f;
                GUI.Label(new Rect(0, Screen.height - inventoryOffset - inventoryTabSize * 0.2f, inventoryTabSize, inventoryTabSize * 0.2f), "Inventory", "InventoryTab");
                if (Inventory.inventory.Count > 0 && inventoryOffset > 0)
                {
                    inventoryItemOffset = 0;
                    foreach (Item item in Inventory.inventory)
                    {
                        // Icons are squares 5% of screen width, the first at 5% of width and each
                        // next 100 pixels further right, 3% of height below the bar's top.
                        Rect itemRect = new Rect(Screen.width * 0.05f + inventoryItemOffset, Screen.height + Screen.height * 0.03f - inventoryOffset, Screen.width * 0.05f, Screen.width * 0.05f);
                        GUI.DrawTexture(itemRect, item.inventoryImage);

                        // Hover is tested in OnGUI, after Update, so the timestamp set here still
                        // equals Time.time when the tooltip check below runs.
                        if (itemRect.Contains(point))
                        {
                            toolTip = item.description;
                            toolTipTime = Time.time;
                            // GetKey is true on every frame the key is held, so holding it over an
                            // icon keeps reselecting that item.
                            if (Inputs.GetKey(Inputs.keyActivate))
                            {
                                selectedItem = item;
                                activeScanIcon = item.inventoryImage;
                                useMode = true;
                            }
                        }
                        inventoryItemOffset += 100;
                    }
                }

                if (puzzleIconRect.Contains(point)) GUI.DrawTexture(puzzleIconRect, puzzleIconH);
                else GUI.DrawTexture(puzzleIconRect, puzzleIcon);
                // Meaningful points found, drawn right of the puzzle icon and moving with the bar.
                GUI.Label(new Rect(Screen.width - Screen.width * 0.05f, Screen.height + Screen.height * 0.07f - inventoryOffset, Screen.width * 0.05f, Screen.width * 0.05f), UserData.meaningfulPointsFound.ToString(), "TextBlueLeftMedium");

                if (toolTipTime == Time.time)
                {
                    if (!toolTipFlip) GUI.Label(toolTipRect, toolTip, "TextBlueLeftMedium");
                    else GUI.Label(toolTipRect, toolTip, "TextBlueRightMedium");
                }
            }

            //LEARNING ABOUT SCAN MODE
            else if (tutorialState == TutorialState.FirstTime)
            {
                // Each tutorial panel draws an empty window, then title, body text and a "Press
                // [button] to continue" line, the button texture placed between two labels by
                // fixed pixel offsets.
                GUI.Label(new Rect(Screen.width / 2 - Screen.width * 0.5f * 0.5f, Screen.height * 0.4f, Screen.width * 0.5f, Screen.height * 0.2f), "", "DataPointWindow");

                GUI.Label(new Rect(Screen.width / 2 - Screen.width * 0.5f * 0.5f, Screen.height * 0.4f, Screen.width * 0.5f, Screen.height * 0.2f), "This is scan mode", "TextBlueCenteredHuge");
                GUI.Label(new Rect(Screen.width / 2 - Screen.width * 0.5f * 0.5f + Screen.width * 0.01f, Screen.height * 0.47f, Screen.width * 0.5f - Screen.width * 0.02f, Screen.height * 0.2f), "Here, you can examine your environment, and use items. Exploring is important in Ascention. Take your time and look around.", "TextBlueCenteredLarge");
                GUI.Label(new Rect(Screen.width / 2 - Screen.width * 0.5f * 0.5f - 95, Screen.height * 0.53f, Screen.width * 0.5f, Screen.height * 0.2f), "Press", "TextBlueCenteredHuge");
                GUI.DrawTexture(new Rect(Screen.width / 2 - Screen.width * 0.5f * 0.5f + Screen.width * 0.214f, Screen.height * 0.53f - Screen.height * 0.004f, Screen.height * 0.05f, Screen.height * 0.05f), actionButton);
                GUI.Label(new Rect(Screen.width / 2 - Screen.width * 0.5f * 0.5f + 150 - 95, Screen.height * 0.53f, Screen.width * 0.5f, Screen.height * 0.2f), "to continue", "TextBlueCenteredHuge");
            }

            //LEARNING ABOUT MEANINGFUL POINTS
            else if (tutorialState == TutorialState.LearningAboutMeaningfulPoints)
            {
                GUI.Label(new Rect(Screen.width / 2 - Screen.width * 0.5f * 0.5f, Screen.height * 0.4f, Screen.width * 0.5f, Screen.height * 0.2f), "", "DataPointWindow");

                GUI.Label(new Rect(Screen.width / 2 - Screen.width * 0.5f * 0.5f, Screen.height * 0.4f, Screen.width * 0.5f, Screen.height * 0.2f), "You have just had a meaningful experience!", "TextBlueCenteredHuge");
                GUI.Label(new Rect(Screen.width / 2 - Screen.width * 0.5f * 0.5f + Screen.width * 0.01f, Screen.height * 0.47f, Screen.width * 0.5f - Screen.width * 0.02f, Screen.height * 0.2f), "Our protagonist has a badly damaged memory, but can learn about herself as she explores. Some experiences are particularly meaningful.", "TextBlueCenteredLarge");
                GUI.Label(new Rect(Screen.width / 2 - Screen.width * 0.5f * 0.5f - 95, Screen.height * 0.53f, Screen.width * 0.5f, Screen.height * 0.2f), "Press", "TextBlueCenteredHuge");
                GUI.DrawTexture(new Rect(Screen.width / 2 - Screen.width * 0.5f * 0.5f + Screen.width * 0.214f, Screen.height * 0.53f - Screen.height * 0.004f, Screen.height * 0.05f, Screen.height * 0.05f), actionButton);
                GUI.Label(new Rect(Screen.width / 2 - Screen.width * 0.5f * 0.5f + 150 - 95, Screen.height * 0.53f, Screen.width * 0.5f, Screen.height * 0.2f), "to continue", "TextBlueCenteredHuge");
            }

            else if (tutorialState == TutorialState.LearningAboutMeaningfulPoints2)
            {
                GUI.Label(new Rect(Screen.width / 2 - Screen.width * 0.5f * 0.5f, Screen.height * 0.4f, Screen.width * 0.5f, Screen.height * 0.2f), "", "DataPointWindow");

                GUI.Label(new Rect(Screen.width / 2 - Screen.width * 0.5f * 0.5f, Screen.height * 0.4f, Screen.width * 0.5f, Screen.height * 0.2f), "Reflect on your experiences to grow", "TextBlueCenteredHuge");
                GUI.Label(new Rect(Screen.width / 2 - Screen.width * 0.5f * 0.5f + Screen.width * 0.01f, Screen.height * 0.47f, Screen.width * 0.5f - Screen.width * 0.02f, Screen.height * 0.2f), "Meaningful experiences can be reflected on by going to your inventory. They will be represented as puzzle pieces, and can be assembled into new ideas when you have had enough.", "TextBlueCenteredLarge");
                GUI.Label(new Rect(Screen.width / 2 - Screen.width * 0.5f * 0.5f - 95, Screen.height * 0.53f, Screen.width * 0.5f, Screen.height * 0.2f), "Press", "TextBlueCenteredHuge");
                GUI.DrawTexture(new Rect(Screen.width / 2 - Screen.width * 0.5f * 0.5f + Screen.width * 0.214f, Screen.height * 0.53f - Screen.height * 0.004f, Screen.height * 0.05f, Screen.height * 0.05f), actionButton);
                GUI.Label(new Rect(Screen.width / 2 - Screen.width * 0.5f * 0.5f + 150 - 95, Screen.height * 0.53f, Screen.width * 0.5f, Screen.height * 0.2f), "to continue", "TextBlueCenteredHuge");
            }
        }
        // Drawn last, on top in every mode, as a 40 pixel square centred on the cursor point.
        GUI.DrawTexture(new Rect(xPos - 20, yPos - 20, 40, 40), activeScanIcon);
    }

    /// <summary>
    /// Update hides the text after a time scaled by its length, but only while not in the tutorial.
    /// </summary>
    public static void ShowText(string t)
    {
        textToShow = t;
        showTextTime = Time.time;
        showingText = true;
    }

    /// <summary>
    /// State goes to Void at once, then after the gauged delay to the first meaningful-points
    /// panel; activate presses in Update step it on from there.
    /// </summary>
    public void DisplayMeaningfulPointsTutorial()
    {
        StartCoroutine(DisplayMeaningfulPointsTutorialEnum());
    }

    IEnumerator DisplayMeaningfulPointsTutorialEnum()
    {
        inTutorial = true;
        tutorialState = TutorialState.Void;
        yield return new WaitForSeconds(TimeGauge.Gauge(5.0f));
        tutorialState = TutorialState.LearningAboutMeaningfulPoints;
    }
}
