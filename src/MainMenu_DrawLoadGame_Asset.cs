/*
 * Describes the non-looping "MainMenu_DrawLoadGame" clip at volume 0.7079458. ReturnClip builds a
 * new WwiseClipInfo per call, with fade-in 2, attenuation 500 and an empty state group, routed to
 * UI_Bus.
 */
using UnityEngine;

public class MainMenu_DrawLoadGame_Asset {
	public static string clipName = "MainMenu_DrawLoadGame";
	public static float volume = 0.7079458f;
	public static bool loop;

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
