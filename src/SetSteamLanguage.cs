/*
 * At startup reads the game language from Steam and switches Strings to the match. In the Windows
 * editor or without Steam, it falls back to English.
 */
using UnityEngine;

public class SetSteamLanguage : MonoBehaviour {	

	// Use this for initialization
	void Start () {
		if (Steamworks.SteamInterface != null && Application.platform != RuntimePlatform.WindowsEditor)
        {
            // Any value other than the five handled here leaves the Strings language as it was.
            string language = Steamworks.SteamInterface.Apps.GetCurrentGameLanguage();
            // set the game's language to the result of current_language
            if (language == "english")
            {
                Strings.SetLanguageToEnglish();
            }
            else if (language == "spanish")
            {
                Strings.SetLanguageToSpanish();
            }
            else if (language == "german")
            {
                Strings.SetLanguageToGerman();
            }
            else if (language == "french")
            {
                Strings.SetLanguageToFrench();
            }
            else if (language == "italian")
            {
                Strings.SetLanguageToItalian();
            }
        }
        else
        {
            // The Windows editor also takes this branch and logs this message even when Steam is
            // present.
            Debug.LogWarning("Steam interface was null, setting language to english");
            Strings.SetLanguageToEnglish();
        }
	}
}
