/// <summary>
/// One-shot clip "UI_TypeConsoleCharacter" at volume 0.5623413 on UI_Bus; every ReturnClip call
/// builds a fresh WwiseClipInfo, so no clip object is shared between calls.
/// </summary>
public class UI_TypeConsoleCharacter_Asset {
	public static string clipName = "UI_TypeConsoleCharacter";
	public static float volume = 0.5623413f;
	public static bool loop = false;

	public static WwiseClipInfo ReturnClip (){
		WwiseClipInfo info = new WwiseClipInfo(clipName, volume, 1, loop, string.Empty);
		return info;
	}

	public static string ReturnStateGroupName (){
		return string.Empty;
	}
	public static float ReturnFadeInTime (){
		return 2;
	}
	public static float ReturnAttenuation (){
		return 500;
	}
	public static AudioBus ReturnBusInstance (){
		return UI_Bus.instance;
	}
	
}
