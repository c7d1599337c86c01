using UnityEngine;

/// <summary>
/// Skips the intro scenes: holding the activate key for a second, as its hint says, loads the
/// first level. skipping is set first, so that Intro and AscentionTitle, still running until the
/// scene changes, do not load their next scene as well.
/// </summary>
public class IntroSkipper : MonoBehaviour {

	public static bool skipping;

	// Timed on real time, since the intro slows the game down.
	const float holdTime = 1f;
	float holdStart;

	void Awake () {
		// Static, so a skip from an earlier new game must not carry over into this one.
		skipping = false;
		holdStart = Time.realtimeSinceStartup;
	}

	void Update () {
		if (!Inputs.GetKey(Inputs.keyActivate)) {
			holdStart = Time.realtimeSinceStartup;
		} else if (!skipping && holdStart + holdTime < Time.realtimeSinceStartup) {
			skipping = true;
			LoadingScreen.LoadLevel("Level1");
		}
	}

	void OnGUI () {
		GUI.skin = GlobalGUI.hudSkin;
		// Drawn over the intro's black screen.
		GUI.depth = -1;
		GUI.Label(new Rect(Screen.width * 0.6f, Screen.height * 0.92f, Screen.width * 0.37f, Screen.height * 0.04f), Strings.HoldToSkip, "25Right");
	}
}
