// The interface singletons that every level holds, each on an object of its own as the scene keeps
// them: the skins, the fade, the console, the message and tutorial lines, the dialogue box, the pause
// menu, the status screen and the HUD, with the references their Awake, Start and OnGUI read. Their
// art is left out (no texture is drawn); the status screen and the dialogue box get blank materials.
using UnityEngine;

public static partial class Scenes
{
	static partial void BuildInterface()
	{
		new GameObject("GlobalGUI").AddComponent<GlobalGUI>();
		Fader();
		new GameObject("BlurryTextWriter").AddComponent<BlurryTextWriter>();
		Off(new GameObject("OnScreenMessages").AddComponent<OnScreenMessages>());

		GameObject tutorials = new GameObject("TutorialMessages");
		tutorials.AddComponent<TutorialMessages>().tutorialSource = tutorials.AddComponent<AudioSource>();
		Off(new GameObject("FullScreenTutorials").AddComponent<FullScreenTutorials>());

		// The menu updates before the dialogue box: the key that closes a log opened from the menu
		// must not also select in the menu that the close hands back to.
		Off(new GameObject("InGameMenu").AddComponent<InGameMenu>());
		GameObject dialogue = new GameObject("DialogueSystem");
		dialogue.AddComponent<AudioSource>();
		DialogueSystem dialogueSystem = dialogue.AddComponent<DialogueSystem>();
		dialogueSystem.dialogueAudioSourceGO = new GameObject("DialogueAudioSource");
		dialogueSystem.dialogueAudioSourceGO.transform.parent = dialogue.transform;
		dialogueSystem.mat = new Material((Shader)null);
		Off(dialogueSystem);

		StatusScreen statusScreen = new GameObject("StatusScreen").AddComponent<StatusScreen>();
		statusScreen.mat = new Material((Shader)null);
		Off(statusScreen);
		Off(new GameObject("InGameHUD").AddComponent<InGameHUD>());
	}

	/// <summary>
	/// A screen that the scene keeps switched off until a script opens it.
	/// </summary>
	static void Off(Behaviour screen)
	{
		screen.enabled = false;
	}
}
