/*
 * Describes the non-looping "sfx_ui_menu_move_up_down" clip at volume 0.7079458. ReturnClip wraps
 * the static fields in a new WwiseClipInfo, and the other getters route it to UI_Bus.instance.
 */
using UnityEngine;

public class sfx_ui_menu_move_up_down_Asset {
	public static string clipName = "sfx_ui_menu_move_up_down";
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
