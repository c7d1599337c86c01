/*
 * Describes the non-looping "sfx_ui_menu_back" clip at volume 1. ReturnClip builds a new
 * WwiseClipInfo from the static fields, and the remaining getters return constants and
 * UI_Bus.instance.
 */
using UnityEngine;

public class sfx_ui_menu_back_Asset {
	public static string clipName = "sfx_ui_menu_back";
	public static float volume = 1f;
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
