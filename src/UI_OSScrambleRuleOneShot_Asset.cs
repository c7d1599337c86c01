/*
 * Picks one of the three scramble one-shot variants at random on each call, scales that variant's
 * volume by this class's volume field and randomizes its pitch. The other getters return fixed
 * values for the group, with UI_Bus as the bus.
 */
using UnityEngine;

public class UI_OSScrambleRuleOneShot_Asset {
	public static float volume = 1f;

	public static WwiseClipInfo ReturnClip() {
		// Random.Range with int arguments excludes the upper bound, so num is 0, 1 or 2. Pitch is
		// drawn between about 0.896 and 1.104. Scaling the volume changes only the new
		// WwiseClipInfo, not the variant's static field.
		int num = Random.Range(0, 3);
		if (num == 0) {
			WwiseClipInfo wwiseClipInfo = UI_OSScrambleRuleOneShot_01_Asset.ReturnClip();
			wwiseClipInfo.volume *= volume;
			wwiseClipInfo.pitch = Random.Range(0.8958333f, 1.104167f);
			return wwiseClipInfo;
		}
		if (num == 1) {
			WwiseClipInfo wwiseClipInfo2 = UI_OSScrambleRuleOneShot_02_Asset.ReturnClip();
			wwiseClipInfo2.volume *= volume;
			wwiseClipInfo2.pitch = Random.Range(0.8958333f, 1.104167f);
			return wwiseClipInfo2;
		}
		if (num == 2) {
			WwiseClipInfo wwiseClipInfo3 = UI_OSScrambleRuleOneShot_03_Asset.ReturnClip();
			wwiseClipInfo3.volume *= volume;
			wwiseClipInfo3.pitch = Random.Range(0.8958333f, 1.104167f);
			return wwiseClipInfo3;
		}
		WwiseClipInfo wwiseClipInfo4 = UI_OSScrambleRuleOneShot_01_Asset.ReturnClip();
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
