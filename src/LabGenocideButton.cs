/*
 * Draws the button texture at fixed screen fractions, with its height at 0.64 of its width.
 */
using UnityEngine;

public class LabGenocideButton : MonoBehaviour {
	
	public Texture2D button;

	void OnGUI () {
		GUI.DrawTexture(new Rect(Screen.width*0.075f, Screen.height*0.6f, Screen.width*0.3f, Screen.width*0.3f*0.64f), button);
		}
	}
