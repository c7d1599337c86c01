/*
 * First "sfx_ui_info_appear" variant, at volume 1 and not looping. ReturnClip builds a new
 * WwiseClipInfo on each call, and the bus getter returns Master_Audio_Bus_Bus.instance.
 */
using UnityEngine;

public class sfx_ui_info_appear_01_Asset {
	public static string clipName = "sfx_ui_info_appear_01";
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
		return Master_Audio_Bus_Bus.instance;
	}
}
