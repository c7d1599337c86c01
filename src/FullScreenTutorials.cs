/*
 * Shows up to three queued tutorial panels full-screen, one at a time, and the activate key moves
 * through them. Show fills the first empty title/body slot and enables the component only when the
 * first slot was empty. Update moves later slots forward on each key press. When the last panel is
 * dismissed, it disables the component and runs the stored callback. OnGUI draws the panel while
 * the component is enabled.
 */
using UnityEngine;

public class FullScreenTutorials : MonoBehaviour {

	public static FullScreenTutorials instance;
	public Texture2D bgFader;
	public Texture2D window;

	/// <summary>
	/// Callback run after the final panel closes. Only one is held, so a later Show with a callback
	/// replaces an earlier one.
	/// </summary>
	Delegates.VoidDelegate del;

	string title;
	string body;
	string title2;
	string body2; 
	string title3;
	string body3;

	void Awake () {
		instance = this;
	}

	public void Show (string t, string b) {
		AudioWrapper.PostEvent("UI_FullScreenTutorialShow", instance.gameObject); 
		// A null title marks a free slot. Slots fill in order, so later panels queue behind the
		// one being shown.
		if (title == null) {
			title = t;
			body = b;
			enabled = true;
		} else if (title2 == null) {
			title2 = t;
			body2 = b;
		} else if (title3 == null) {
			title3 = t;
			body3 = b;
		} else {
			// A fourth queued panel is dropped with an error, but the three-argument overload has
			// already replaced the callback.
			Debug.LogError("Tried to chain more than 3 full screen tutorials. don't do that.");
		}
	}

	public void Show (string t, string b, Delegates.VoidDelegate d) {
		AudioWrapper.PostEvent("UI_FullScreenTutorialShow", instance.gameObject);  
		del = d;
		Show (t, b);
	}

	// Update is called once per frame
	void Update () {
		if (Inputs.GetKeyDown(Inputs.keyActivate)) {
			if (title2 == null) {
				enabled = false;
				title = null;
				body = null;
				if (del != null) {
					// The field is cleared before the call, so a callback that calls Show with a
					// new callback keeps that new one.
					Delegates.VoidDelegate d = del;
					del = null;
					d();
				}
			} else { 
				// Moves the second panel to the front and the third into the second slot, keeping
				// the queue packed from the first slot.
				title = title2;
				body = body2;
				if (title3 != null) {
					title2 = title3;
					body2 = body3;
					title3 = null;
					body3 = null;
				} else {
					title2 = null;
					body2 = null;
				}
	
			}
		}
	}
	
	public void OnGUI () {
		GUI.depth = -15;
		GUI.skin = GlobalGUI.hudSkin;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bgFader);
		// The window is centred: 42.5% of screen width by 40.9% of height, shifted left and up by
		// half its size from the middle.
		GUI.Label(new Rect(Screen.width*0.5f - Screen.width*0.425f*0.5f, Screen.height*0.5f - Screen.height*0.409f*0.5f, Screen.width*0.425f, Screen.height*0.409f), string.Empty, "FullScreenTutWindow");
		GUI.Label(new Rect(Screen.width*0.5f - Screen.width*0.4f*0.5f, Screen.height*0.35f, Screen.width*0.4f, Screen.height*0.2f), title, "32Centered");
		GUI.Label(new Rect(Screen.width*0.5f - Screen.width*0.4f*0.5f, Screen.height*0.445f, Screen.width*0.4f, Screen.height*0.1f), body, "32Centered");

		if (Strings.currentLanguage == Strings.CurrentLanguage.English) {
			GUI.Label(new Rect(Screen.width*0.5f - Screen.width*0.4f*0.5f, Screen.height*0.65f, Screen.width*0.4f, Screen.height*0.2f), Strings.PressActivate, "32Centered");
		} else {
			GUI.Label(new Rect(Screen.width*0.5f - Screen.width*0.4f*0.5f, Screen.height*0.65f, Screen.width*0.4f, Screen.height*0.2f), Strings.PressActivate, "32Centered");
		}
	}
}
