using UnityEngine;

/// <summary>
/// Skips the intro scenes: the status screen key loads the first level. skipping is set first, so
/// that Intro and AscentionTitle, still running until the scene changes, do not load their next
/// scene as well.
/// </summary>
public class IntroSkipper : MonoBehaviour {

	public static bool skipping;

	void Awake () {
		// Static, so a skip from an earlier new game must not carry over into this one.
		skipping = false;
	}

	void Update () {
		if (!skipping && Inputs.GetKeyDown(Inputs.keyStatusScreen)) {
			skipping = true;
			LoadingScreen.LoadLevel("Level1");
		}
	}
}
