/*
 * Describes the one-shot "MainMenu_Start" clip at volume 0.5623413. ReturnClip builds a new
 * WwiseClipInfo each call, and the getters supply fade-in 2, attenuation 500, an empty state group
 * and UI_Bus.
 */
using UnityEngine;

public class MainMenu_Start_Asset {
	public static string clipName = "MainMenu_Start";
	public static float volume = 0.5623413f;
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
