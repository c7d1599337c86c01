/// <summary>
/// Looping clip "sfx_ui_dialogue_system_loop" at volume 0.5623413 on UI_Bus; it is the only UI_Bus
/// clip here with loop set to true, with fade-in 2 and attenuation 500.
/// </summary>
public class sfx_ui_dialogue_system_loop_Asset {
	public static string clipName = "sfx_ui_dialogue_system_loop";
	public static float volume = 0.5623413f;
	public static bool loop = true;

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
