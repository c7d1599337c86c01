/*
 * Shows up to three queued tutorial messages at the top right of the screen. DisplayMessage plays
 * a notification sound and stores the message in the first free slot. It then either starts a
 * timer that clears every slot about five gauged seconds after the latest message, or, with pause,
 * simply enables drawing until Disable is called. Messages are split on '#', but only the first
 * piece is drawn.
 */
using UnityEngine;
using System.Collections;

public class TutorialMessages : MonoBehaviour {

    public AudioClip notificationSound;
    public AudioSource tutorialSource;

    /// <summary>
    /// Registers the static main that every static method uses. The component starts disabled, so
    /// nothing draws until a message arrives.
    /// </summary>
    private void Awake()
    {
        main = this;
        this.enabled = false;
    }
    private static string[][] mainArray = new string[3][];
    private static Texture2D[] imageArray = new Texture2D[3];
    public static TutorialMessages main;
    public static string displayString;
    public static Texture2D displayImage;

    private static float displayTime;

    public bool cancelDisable = false;

    public static void DisplayMessage(string s, Texture2D t = null, bool pause = false)
    {
        AudioWrapper.PostEvent("UI_TutorialShow", main.gameObject);
        if (AudioWrapper.notUsingWwise)
        {
            main.tutorialSource.clip = main.notificationSound;
            main.tutorialSource.Play();
        }

        // This timestamp is shared by all running timers, so each new message pushes back the
        // moment any pending coroutine clears the queue.
        displayTime = Time.time;

        for (int x = 0; x < 3; x++)
        {
            if (mainArray[x] == null)
            {
                if (t != null)
                {
                    imageArray[x] = t;
                }
                else
                {
                    imageArray[x] = null;
                }
                if (s.Contains("#"))
                {
                    mainArray[x] = s.Split('#');
                }
                else
                {
                    mainArray[x] = new string[1] { s };
                }
                
                break;
            }
            // Reached only when slot 2 is already filled, so a fourth message is logged and
            // dropped.
            if (x == 2)
            {
                Debug.LogError("Tutorial pushed when Queue was full");
            }
        }

        if (!pause)
            main.DisplayText();
        else
            main.enabled = true;

    }



    public static void Disable()
    {
        main.enabled = false;
        displayImage = null;
        displayString = null;
        mainArray = new string[3][];
        imageArray = new Texture2D[3];
    }

    private void DisplayText()
    {
        StartCoroutine(DisplayTextCoroutine());
    }

    private IEnumerator DisplayTextCoroutine()
    {
        this.enabled = true;

        while (displayTime + TimeGauge.Gauge(5f) > Time.time)
        {
            yield return null;
        }
        // cancelDisable skips one clearing and is then reset, so it only protects the messages
        // from the next timer that finishes.
        if (!cancelDisable)
        {
            Disable();
        }
        else
        {
            cancelDisable = false;
        }
    }

    private void OnGUI()
    {
        GUI.depth = -20;

        GUI.skin = GlobalGUI.hudSkin;

        float height = 0;
        // Each filled slot sits 3% of the screen height below the previous one; empty slots add no
        // offset.
        for (int x = 0; x < 3; x++)
        {
            if (mainArray[x] != null)
            {
                GUI.Label(new Rect(Screen.width * 0.6f, Screen.height * 0.05f + height, Screen.width * 0.35f, Screen.height * 0.05f), mainArray[x][0], "25Right");
                height += Screen.height * 0.03f;

            }
        }

    }
}
