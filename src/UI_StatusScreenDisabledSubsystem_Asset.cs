/// <summary>
/// One-shot clip "UI_StatusScreenDisabledSubsystem" at volume 0.5623413 routed to UI_Bus; the
/// fields are public and mutable, and ReturnClip reads them at call time for each new
/// WwiseClipInfo.
/// </summary>
public class UI_StatusScreenDisabledSubsystem_Asset {
	public static string clipName = "UI_StatusScreenDisabledSubsystem";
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
