using UnityEngine;
using System.Collections;

/// <summary>
/// The console at the top of the player's view: lines 1 to 5, each typed in a character at a time
/// through TextTyper on real time, so they still type while the game is paused or slowed. A line
/// written to fade goes by itself lineTime seconds of game time later; the others stay until they
/// are written over or Clear is called, which is what the scripts that freeze time do.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class BlurryTextWriter : MonoBehaviour {

	public static BlurryTextWriter instance;

	/// <summary>
	/// Seconds of game time a fading line stays; it dims away over the last of them.
	/// </summary>
	public float lineTime = 4f;

	const int lineCount = 5;
	const float delayBetweenChars = 0.02f;
	const float lineHeight = 0.035f;

	PassableString[] lines = new PassableString[lineCount];
	bool[] fades = new bool[lineCount];
	float[] writeTimes = new float[lineCount];

	void Awake () {
		instance = this;
	}

	public void WriteLine (int line, string text) {
		WriteLine(line, text, true);
	}

	public void WriteLine (int line, string text, bool fade) {
		WriteLine(line, text, fade, false);
	}

	/// <summary>
	/// Types text on line (1 to 5) over what the line held. With playTypeSound each character posts
	/// the console's typing sound on this object.
	/// </summary>
	public void WriteLine (int line, string text, bool fade, bool playTypeSound) {
		// A new holder for the line, so a typing still running for the old text no longer shows.
		lines[line - 1] = new PassableString(string.Empty);
		fades[line - 1] = fade;
		writeTimes[line - 1] = Time.time;
		StartCoroutine(TextTyper.Type(text, lines[line - 1], delayBetweenChars, playTypeSound));
	}

	/// <summary>
	/// Empties every line; a typing still running goes on into a holder that no longer shows.
	/// </summary>
	public void Clear () {
		for (int i = 0; i < lineCount; i++) {
			lines[i] = null;
		}
	}

	/// <summary>
	/// Shows on the last line how many of the level's data points have been read, e.g. "3/12".
	/// </summary>
	public void FoundDataPoint () {
		WriteLine(lineCount, UserData.dataPointsFound + "/" + UserData.dataPoints);
	}

	/// <summary>
	/// Shows on the last line how many meaningful points have been found.
	/// </summary>
	public void FoundMeaningfulPoint () {
		WriteLine(lineCount, UserData.meaningfulPointsFound.ToString());
	}

	void Update () {
		for (int i = 0; i < lineCount; i++) {
			if (lines[i] != null && fades[i] && writeTimes[i] + lineTime < Time.time) {
				lines[i] = null;
			}
		}
	}

	void OnGUI () {
		GUI.skin = GlobalGUI.hudSkin;
		// Lower depth draws on top, so the console shows over the pause menu.
		GUI.depth = -10;
		for (int i = 0; i < lineCount; i++) {
			if (lines[i] == null) continue;
			float alpha = 1f;
			if (fades[i]) {
				alpha = Mathf.Clamp(writeTimes[i] + lineTime - Time.time, 0f, 1f);
			}
			GUI.color = new Color(1, 1, 1, alpha);
			GUI.Label(new Rect(Screen.width * 0.05f, Screen.height * (0.05f + lineHeight * i), Screen.width * 0.9f, Screen.height * lineHeight), lines[i].myString, "25Left");
		}
		GUI.color = Color.white;
	}
}
