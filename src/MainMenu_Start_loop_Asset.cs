/*
 * Describes the looping "MainMenu_Start_loop" clip at the low volume 0.0891251. ReturnClip wraps
 * the static fields in a new WwiseClipInfo, and the other getters give fixed values and UI_Bus.
 */
using UnityEngine;

public class MainMenu_Start_loop_Asset {
	public static string clipName = "MainMenu_Start_loop";
	public static float volume = 0.0891251f;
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
