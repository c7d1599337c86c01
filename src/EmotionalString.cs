using UnityEngine;

public class EmotionalString {

	//Should the given font be the emotional font, or the normal?
	public string text;
	public bool emo;

	/// <summary>
	/// Two overloads take the same pair in opposite order; the one-argument form means not
	/// emotional.
	/// </summary>
	public EmotionalString (bool e,string t)
	{
		text = t;
		emo = e;
	}

	public EmotionalString (string t)
	{
		text = t;
		emo = false;
	}

	public EmotionalString (string t,bool e)
	{
		text = t;
		emo = e;
	}

}
