/*
 * Describes the one-shot "MainMenu_DrawMain" clip. Since ReturnClip reads the static fields on
 * every call, changing volume or loop at run time affects later clips. The bus is UI_Bus.instance.
 */
using UnityEngine;

public class MainMenu_DrawMain_Asset {
	public static string clipName = "MainMenu_DrawMain";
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
