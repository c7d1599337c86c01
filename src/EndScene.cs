/*
 * Types three lines into PassableString holders one after another and draws them centred with the
 * HUD skin. Once the third line has started, pressing the activate key returns to the first scene.
 */
using UnityEngine;
using System.Collections;

public class EndScene : MonoBehaviour {

	public PassableString string1 = new PassableString(string.Empty);
	public PassableString string2 = new PassableString(string.Empty);
	public PassableString string3 = new PassableString(string.Empty);

	private bool canQuit;

	// Use this for initialization
	IEnumerator Start () {

		// Resets the time scale, since WaitForSeconds runs on scaled time and a zero scale would
		// stall this sequence.
		Time.timeScale = 1;

		yield return new WaitForSeconds(1);

		StartCoroutine(TextTyper.Type("Thanks For Playing the beta!",string1,0.01f));

		yield return new WaitForSeconds(2);

		StartCoroutine(TextTyper.Type("Please send any feedback to: feedback@studio.example",string2,0.01f));

		yield return new WaitForSeconds(3);

		StartCoroutine(TextTyper.Type("Press " + Inputs.keyActivateString + " to return to the main menu." ,string3,0.01f));
		// Quitting is allowed as soon as the last line starts typing, not when it finishes.
		canQuit = true;
	
	}

	void OnGUI ()
	{
		GUI.skin = GlobalGUI.hudSkin;

		GUI.Label(new Rect(0,Screen.height * 0.45f,Screen.width,Screen.height*0.1f),string1.myString,"32Centered");
        GUI.Label(new Rect(0, Screen.height * 0.5f, Screen.width, Screen.height * 0.1f), string2.myString, "32Centered");
        GUI.Label(new Rect(0, Screen.height * 0.55f, Screen.width, Screen.height * 0.1f), string3.myString, "32Centered");
	}
	
	// Update is called once per frame
	void Update () {
		if(canQuit && Inputs.GetKeyDown(Inputs.keyActivate))
		{
			Application.LoadLevel(0);
		}
	}
}
