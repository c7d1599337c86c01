/// <summary>
/// One-shot clip "sfx_ui_dialogue_system_close" at volume 0.6309574 on UI_Bus; ReturnClip reads the
/// public static fields on every call and returns a new WwiseClipInfo built from them.
/// </summary>
public class sfx_ui_dialogue_system_close_Asset {
	public static string clipName = "sfx_ui_dialogue_system_close";
	public static float volume = 0.6309574f;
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
