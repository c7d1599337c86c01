/*
 * Plays the opening title sequence on a fixed timeline and then loads the next scene. Start resets
 * the scene state and launches FadeUI. FadeUI flips the display flags and ramps guiColor.a, while
 * OnGUI reads those flags and that colour every frame to draw the typed presents label, the
 * untitled image and a full-screen black overlay. JitterUI drives guiXOffset and SlowDown drives
 * Time.timeScale, each through its own timed loop.
 */
using UnityEngine;
using System.Collections;

public class Intro : MonoBehaviour
{
	// Inspector set
	public Animation anim;
	public Material mat;
	public TextMesh text;
	public Texture2D gardeTixPresents;
	public Texture2D untitled;
	public Texture2D blackPixel;
    public PassableString otmPresents;
	
	public GameObject music;
	
	
	
	bool displayGardeTix = true;
	bool displayUntitled;
	bool displayBlack;
	
	
    Color guiColor = new Color(1, 1, 1, 1);
	float			guiXOffset;

    /// <summary>
    /// Starts true and nothing here clears it, so OnGUI draws the untitled image only after another
    /// script sets it false.
    /// </summary>
    public bool typing = true;

	void Start()
    {
        otmPresents = new PassableString(string.Empty);
        StartCoroutine( FadeUI() );
		
		mat.SetColor("_Ambient", new Color(0, 0, 0, 1));
		mat.SetFloat("_FaceGlowIntensity", 0.0f);
        SaveManager.ClearCurrentSaveSlot();

		Samus.wakingUp = true;
    }

    void OnGUI()
    {
        GUI.skin = GlobalGUI.hudSkin;
        // GUI.color tints every draw below, so the alpha ramps in FadeUI fade the label, the black
        // overlay and the untitled image alike.
        GUI.color = guiColor;
        if (displayGardeTix)
            GUI.Label(new Rect(0, Screen.height * 0.45f, Screen.width, Screen.height * 0.1f), otmPresents.myString, "128Centered");
        if (displayBlack)
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackPixel);
        GUI.color = guiColor;
        if (displayUntitled && !typing)
            GUI.Label(new Rect(Screen.width / 2 - untitled.width / 2 + guiXOffset, Screen.height / 2.1f, untitled.width, untitled.height), untitled);
    }

    IEnumerator FadeUI()
    {
        yield return new WaitForSeconds(1);
        AudioWrapper.PostEvent("Intro_TypeLogo", this.gameObject);
        // The typer runs as a separate coroutine that is not awaited, so the fade below starts
        // three seconds after typing begins.
        StartCoroutine(TextTyper.Type(Strings.JaldeBexPresents, otmPresents, 0.05f, false));
        yield return new WaitForSeconds(3);
		
        while ( guiColor.a > 0 )
        {
            // Alpha drops by the frame time, so going from 1 to 0 takes about one second of game
            // time.
            guiColor.a -= Time.deltaTime;
            yield return null;
        }
        text.text = string.Empty;
        yield return new WaitForSeconds(1);
        displayGardeTix = false;
        yield return new WaitForSeconds(3.5f);
        displayUntitled = true;
        while ( guiColor.a < 1 )
        {
            guiColor.a += Time.deltaTime;
            yield return null;
        }
        yield return new WaitForSeconds(2);
        while ( guiColor.a > 0 )
        {
            guiColor.a -= Time.deltaTime;
            yield return null;
        }
        // The fade loop stops on the first frame at or below zero, which can leave alpha slightly
        // negative, e.g. -0.01, so it is pinned to 0 before the next fade-in.
        guiColor.a = 0;
        text.text = string.Empty;
        displayBlack = true;
        displayUntitled = false;
        while ( guiColor.a < 1 )
        {
            // At double rate, the black overlay fades in over about half a second.
            guiColor.a += Time.deltaTime * 2;
            yield return null;
        }
		
        yield return new WaitForSeconds(0.1f);
        // When IntroSkipper.skipping is true, this coroutine ends without loading a scene.
        if (IntroSkipper.skipping == false)
            Application.LoadLevel("Intro_2_Flipped");
    }
    
    IEnumerator JitterUI()
    {
        while ( true )
        {
            // Random.Range with int arguments excludes the maximum, giving 0 or 1, so after
            // halving the image shifts by 0 or 0.5 pixels.
            guiXOffset = Random.Range(0, 2);
            guiXOffset /= 2;
            yield return new WaitForSeconds(Random.Range(0.0f, 0.2f));
        }
    }
    
    IEnumerator SlowDown()
    {
        yield return new WaitForSeconds(6.2f);
        // Time.deltaTime is itself scaled, so each step shrinks as time slows: at 60 fps and scale
        // 1 the first step is about 0.1. The 0.1 s wait below is also scaled, lasting about 0.5
        // real seconds at 0.2.
        while ( Time.timeScale > 0.2f )
        {
            Time.timeScale -= Time.deltaTime * 6;
            yield return null;
        }
        yield return new WaitForSeconds(0.1f);
        while ( Time.timeScale < 1 )
        {
            Time.timeScale += Time.deltaTime * 6;
            yield return null;
        }
        // The last increment overshoots, so the scale is set back to exactly 1.
        Time.timeScale = 1;
    }
}
