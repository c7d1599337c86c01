/*
 * Shows one line of HUD text near the bottom centre. ShowText restarts the timer, and Update
 * disables the component after 0.15 s per character, or one tenth of that when slowed. Disabling
 * it also stops OnGUI.
 */
using UnityEngine;

public class OnScreenMessages : MonoBehaviour {
	
	public static OnScreenMessages instance;
	float showTextTime;
	string textToShow;
	
	void Awake () {
		instance = this;
	}
	
	void Update () {
		if (Time.timeScale < 1f) {
			// Example: a 20-character line lasts 3 s normally but 0.3 s of scaled time while
			// timeScale is below 1.
			if (showTextTime + textToShow.Length * 0.15f * 0.1f < Time.time) enabled = false;
		} else {
			if (showTextTime + textToShow.Length * 0.15f < Time.time) enabled = false;
		}
	}
	
	public void OnGUI () {
		GUI.skin = GlobalGUI.hudSkin;
		GUI.Label(new Rect(Screen.width * 0.5f-Screen.width * 0.55f * 0.5f,Screen.height*0.85f,Screen.width * 0.55f,50f),textToShow,"25Centered");
	}
	
	public static void ShowText (string t) {
		
		// the game object may have gone away
		if (instance != null) {
			instance.textToShow = t;
			instance.enabled = true;
			instance.showTextTime = Time.time;
		}
	}
}
