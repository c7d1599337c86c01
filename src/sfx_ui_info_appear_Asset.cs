/*
 * Chooses one of the three info-appear variants at random on each call and scales its volume by
 * this class's volume field, leaving pitch as the variant set it. The other getters return fixed
 * group values with UI_Bus.
 */
using UnityEngine;

public class sfx_ui_info_appear_Asset {
	public static float volume = 0.5623413f;

	public static WwiseClipInfo ReturnClip() {
		// num is 0, 1 or 2, because int Random.Range excludes the upper bound. For example, a
		// variant's volume 1 times 0.5623413 gives 0.5623413 on the returned clip only.
		int num = Random.Range(0, 3);
		if (num == 0) {
			WwiseClipInfo wwiseClipInfo = sfx_ui_info_appear_01_Asset.ReturnClip();
			wwiseClipInfo.volume *= volume;
			return wwiseClipInfo;
		}
		if (num == 1) {
			WwiseClipInfo wwiseClipInfo2 = sfx_ui_info_appear_02_Asset.ReturnClip();
			wwiseClipInfo2.volume *= volume;
			return wwiseClipInfo2;
		}
		if (num == 2) {
			WwiseClipInfo wwiseClipInfo3 = sfx_ui_info_appear_03_Asset.ReturnClip();
			wwiseClipInfo3.volume *= volume;
			return wwiseClipInfo3;
		}
		WwiseClipInfo wwiseClipInfo4 = sfx_ui_info_appear_01_Asset.ReturnClip();
		wwiseClipInfo4.volume *= volume;
		return wwiseClipInfo4;
	}

	public static float ReturnAttenuation() {
		return 500f;
	}

	public static AudioBus ReturnBusInstance() {
		return UI_Bus.instance;
	}

	public static float ReturnFadeInTime() {
		return 2f;
	}

	public static string ReturnStateGroupName() {
		return string.Empty;
	}
}
