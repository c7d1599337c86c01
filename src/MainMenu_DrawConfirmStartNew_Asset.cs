/*
 * Describes the non-looping clip "MainMenu_DrawConfirmStartNew" at volume 0.7079458. ReturnClip
 * makes a new WwiseClipInfo on each call, and the remaining getters return constants plus
 * UI_Bus.instance as the bus.
 */
using UnityEngine;

public class MainMenu_DrawConfirmStartNew_Asset {
	public static string clipName = "MainMenu_DrawConfirmStartNew";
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
