/*
 * Loads a scene in the background. LoadLevel stores the target and opens the "Loading" scene,
 * whose Start begins the async load with activation held back and unloads sound banks chosen by
 * target. Update waits for progress 0.9, starts one fade, then allows activation, and it animates
 * the dots OnGUI draws.
 */
using UnityEngine;
using System.Collections;

public class LoadingScreen : MonoBehaviour {

	public static string levelToLoad;
	
	private AsyncOperation loadAsync;
	private bool loading;
	
	private string loadingString;

	public static void LoadLevel(string lev) {
		levelToLoad = lev;
		Application.LoadLevel("Loading");
	}
	
	private IEnumerator Start() {
	
    	AudioListener.volume = 1;
    	Time.timeScale = 1;
		loadingTimer = 0;
		loadingString = Strings.loading;
		loadAsync = Application.LoadLevelAsync(levelToLoad);
		// With activation off, Unity stops progress at 0.9 until activation is allowed.
		loadAsync.allowSceneActivation = false;
		System.IntPtr i = System.IntPtr.Zero;
		if (levelToLoad == "Level3") {
			AudioWrapper.UnloadBank("Area2.bnk", i);
			AudioWrapper.UnloadBank("DomDroid.bnk", i);
			AudioWrapper.UnloadBank("Mushroom.bnk", i);
			AudioWrapper.UnloadBank("MBot.bnk", i);
			AudioWrapper.UnloadBank("Slug.bnk", i);
		} else if (levelToLoad == "Level2") {
			AudioWrapper.UnloadBank("Area1.bnk", i);
		} else if (levelToLoad == "Level1") {
			AudioWrapper.UnloadBank("Intro.bnk", i);
		}
		yield return loadAsync;
	}
	
	private void Update() {
		// The loading flag keeps FadeAndLoad from starting more than once.
		if(loadAsync.progress >= 0.9f && !loading) {
			loading = true;
			StartCoroutine(FadeAndLoad());
		}
		loadingTimer += Time.deltaTime;
		// A dot is added every half second up to three, then the text resets.
		if (loadingTimer >= .5f) {
			loadingTimer = 0;
			if (loadingString != Strings.loading + "...") {
				loadingString += ".";	
			}
			else {
				loadingString = Strings.loading;	
			}
		}
	}
	
	private IEnumerator FadeAndLoad() {
		FadeInOut.instance.FadeOut(1f);
		yield return new WaitForSeconds(1f);
		loadAsync.allowSceneActivation = true;
	}

	private float loadingTimer;
	
	
	private void OnGUI() {
		GUI.skin = GlobalGUI.hudSkin;
		GUI.Label(new Rect(Screen.width * 0.85f, Screen.height * 0.8f, Screen.width * 0.3f, Screen.height * 0.03f), loadingString);
	}
}
