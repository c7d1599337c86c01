/*
 * Describes the one-shot "sfx_ui_menu_move_left_right" clip at volume 0.5623413. Each ReturnClip
 * call makes a new WwiseClipInfo, and the getters give fade-in 2, attenuation 500, an empty state
 * group and UI_Bus.
 */
using UnityEngine;

public class sfx_ui_menu_move_left_right_Asset {
	public static string clipName = "sfx_ui_menu_move_left_right";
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
