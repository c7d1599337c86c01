/*
 * Describes the looping clip "MainMenu_AmbientLoop". ReturnClip builds a new WwiseClipInfo from
 * the static fields on each call, and the other getters return an empty state group, fade-in 2,
 * attenuation 500 and UI_Bus.
 */
using UnityEngine;

public class MainMenu_AmbientLoop_Asset {
	public static string clipName = "MainMenu_AmbientLoop";
	public static float volume = 0.6309574f;
	public static bool loop = true;

	public static WwiseClipInfo ReturnClip() {
		return new WwiseClipInfo(clipName, volume, 1f, loop, string.Empty);
	}

	public static string ReturnStateGroupName() {
		return string.Empty;
	}

	public static float ReturnFadeInTime() {
		return 2f;
	}

	public static float ReturnAttenuation() {
		return 500f;
	}

	public static AudioBus ReturnBusInstance() {
		return UI_Bus.instance;
	}
}
