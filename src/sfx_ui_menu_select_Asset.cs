/*
 * Describes the one-shot "sfx_ui_menu_select" clip at volume 0.4466836. ReturnClip builds a new
 * WwiseClipInfo on each call, and the remaining getters return constants plus UI_Bus.instance as
 * the bus.
 */
using UnityEngine;

public class sfx_ui_menu_select_Asset {
	public static string clipName = "sfx_ui_menu_select";
	public static float volume = 0.4466836f;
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
