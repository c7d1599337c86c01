/*
 * Describes the one-shot "UI_OSFBootSequenceScanDrawGlitchyBroken" clip at volume 0.7943282.
 * ReturnClip wraps the current static fields in a new WwiseClipInfo, and the other getters return
 * constants plus UI_Bus.instance as the bus.
 */
using UnityEngine;

public class UI_OSFBootSequenceScanDrawGlitchyBroken_Asset {
	public static string clipName = "UI_OSFBootSequenceScanDrawGlitchyBroken";
	public static float volume = 0.7943282f;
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
