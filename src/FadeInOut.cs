/*
 * Draws a full-screen black or white overlay whose alpha is animated by coroutines, and can ramp
 * the global audio volume along with the black fades. Each public call sets fadingBlack, which
 * picks the texture OnGUI draws, then starts a coroutine that moves col.a toward 0 or 1 at 1/speed
 * per second, so speed is the fade length in seconds. The component enables itself when the
 * overlay must show and disables itself once it is fully clear, which stops OnGUI. Awake stores a
 * static instance for other code to reach.
 */
using UnityEngine;
using System.Collections;

public class FadeInOut : MonoBehaviour {
	public static FadeInOut instance;

	public Texture2D blackPixel;
	public Texture2D whitePixel;

	public bool startOn;
	public bool fadeInOnStart;
	public bool fadeAudio;
		
	/// <summary>
	/// Only the alpha of this tint changes: 0 leaves the screen visible and 1 covers it completely.
	/// </summary>
	Color col = new Color(1, 1, 1, 0);
	/// <summary>
	/// OnGUI draws blackPixel when true and whitePixel when false.
	/// </summary>
	bool fadingBlack;

	public void FadeIn (float speed) {
		fadingBlack = true;
		// Stops any fade that is running, so two coroutines never push alpha in opposite
		// directions.
		StopAllCoroutines();
		StartCoroutine(FadeInCoroutine(speed));
	}

	public void FadeOut (float speed) {
		fadingBlack = true;
		StopAllCoroutines();
		StartCoroutine(FadeOutCoroutine(speed));
	}

	public void PopToBlack () {
		fadingBlack = true;
		enabled = true;
		col.a = 1;
	}

	public void FadeToWhite (float speed) {
		fadingBlack = false;
		StartCoroutine(FadeToWhiteCoroutine(speed));
	}

	public void FadeFromWhite (float speed) {
		fadingBlack = false;
		StartCoroutine(FadeFromWhiteCoroutine(speed));
	}

	void Awake () {
		instance = this;
	}

	IEnumerator Start () {
		if (startOn) {
			fadingBlack = true;
			// Starts fully opaque, so the scene opens covered until a fade clears it.
			col = new Color(1, 1, 1, 1);
		}
		if (fadeInOnStart) {
			FadeIn(1);
		}
		yield return null;
	}
	
	IEnumerator FadeInCoroutine (float speed) {
		while (col.a > 0) {
			if (fadeAudio) {
				// Volume rises at the same rate the overlay clears. For example, speed 2 adds 0.5
				// per second.
				AudioListener.volume += (1.0f / speed) * Time.deltaTime;
			}
			col.a -= (1.0f / speed) * Time.deltaTime;
			yield return null;
		}
		// Removes the overshoot below zero left by the last frame's step.
		col.a = 0;
		if (fadeAudio) {
			AudioListener.volume = 1;
		}
		// Once disabled, OnGUI is no longer called, so nothing is drawn while the overlay is
		// transparent.
		enabled = false;
	}
	
	IEnumerator FadeOutCoroutine (float speed) {
		// Enabled first so OnGUI draws while alpha rises from its current value.
		enabled = true;
		while (col.a < 1) {
			if (fadeAudio) {
				AudioListener.volume -= (1.0f / speed) * Time.deltaTime;
			}
			col.a += (1.0f / speed) * Time.deltaTime;
			yield return null;
		}
		col.a = 1;
		if (fadeAudio) {
			AudioListener.volume = 0;
		}
	}

	IEnumerator FadeToWhiteCoroutine (float speed) {
		enabled = true;
		while (col.a < 1) {
			col.a += (1.0f / speed) * Time.deltaTime;
			yield return null;
		}
		col.a = 1;
	}

	IEnumerator FadeFromWhiteCoroutine (float speed) {
		while (col.a > 0) {
			col.a -= (1.0f / speed) * Time.deltaTime;
			yield return null;
		}
		col.a = 0;
		enabled = false;
	}
	
	public void OnGUI () {
		if (Application.loadedLevelName == "MainMenu") {
			// On the main menu, the lower depth draws this overlay above other GUI.
			GUI.depth = -100;
		}
		GUI.color = col;
		if (fadingBlack) {
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackPixel);
		} else {
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), whitePixel);
		}
	}
		
}
