/*
 * Coroutines that append a string one character at a time to a TextMesh or a PassableString,
 * pausing between characters. The TextMesh variants pass each pause through TimeGauge.Gauge and
 * wait in scaled time. The PassableString variants wait in unscaled real time by running
 * WaitForSecondsInRealTime on a shared instance. Optional flags post a typing sound event for each
 * character.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

[ExecuteInEditMode]
public class TextTyper : MonoBehaviour {
	public static TextTyper instance;
	public static string constructionString = string.Empty;
	public static IEnumerator Type(string inputString, TextMesh text, float delayBetweenChars) {
		foreach (char character in inputString) {
			text.text += character;
			// Gauge multiplies the delay by the time scale, and WaitForSeconds then waits in
			// scaled time: at scale 0.5 a 0.1 s delay becomes 0.05 s, which takes 0.1 real
			// seconds.
			yield return new WaitForSeconds(TimeGauge.Gauge(delayBetweenChars));
		}
	}	
	
	public static IEnumerator Type(string inputString, TextMesh text, float delayBetweenChars, bool playTypeSound) {
		Debug.Log("Type called");
		foreach (char character in inputString) {
			text.text += character;
			if (playTypeSound) {
				AudioWrapper.PostEvent("UI_TypeConsoleCharacter", BlurryTextWriter.instance.gameObject);
			}
			yield return new WaitForSeconds(TimeGauge.Gauge(delayBetweenChars));
		}
		if (BlurryTextWriter.instance && AudioWrapper.notUsingWwise) {
			BlurryTextWriter.instance.audio.Stop();
		}
	}
	
	public static IEnumerator TypeColmputerStyle(string inputString, TextMesh text, Delegates.VoidDelegate del) {
		foreach (char character in inputString) {
			// The trailing underscore cursor is removed before the next character and a fresh
			// cursor are appended, so the cursor always sits at the end.
			text.text = text.text.TrimEnd(new char[]{'_'});
			text.text += character;
			text.text += "_";
			yield return new WaitForSeconds(TimeGauge.Gauge(0.03f));
		}
		text.text = text.text.TrimEnd(new char[]{'_'});
		// Runs once after the final cursor is stripped.
		del();
	}
	
	//for use with PassableStrings
	public static IEnumerator Type(string inputString, PassableString stringToWriteTo, float delayBetweenChars) {
		if(instance == null) {
			// The static methods need a MonoBehaviour to run the nested coroutine, so one is
			// created on a new GameObject and reused.
			instance = new GameObject().AddComponent<TextTyper>();
		}			
		foreach (char character in inputString) {
			stringToWriteTo.myString += character;
			yield return instance.StartCoroutine(instance.WaitForSecondsInRealTime(delayBetweenChars));
		}
	}
	
	//for use with PassableStrings
	public static IEnumerator Type(string inputString, PassableString stringToWriteTo, float delayBetweenChars, bool playTypeSound) {
		if(instance == null) {
			instance = new GameObject().AddComponent<TextTyper>();
		}		
		foreach (char character in inputString) {
			stringToWriteTo.myString += character;
			if (playTypeSound) {
				AudioWrapper.PostEvent("UI_TypeConsoleCharacter", BlurryTextWriter.instance.gameObject);
			}
			yield return instance.StartCoroutine(instance.WaitForSecondsInRealTime(delayBetweenChars));
		}
	}
	
	public IEnumerator WaitForSecondsInRealTime(float durration) {
		float time = Time.realtimeSinceStartup;
		// Realtime is unaffected by Time.timeScale, so the pause still ends when the game is
		// paused.
		while(time + durration > Time.realtimeSinceStartup) {
			yield return null;
		}
	}
}
