/// <summary>
/// One-shot clip "sfx_ui_dialogue_system_open" at volume 0.7079458, routed to UI_Bus; each
/// ReturnClip call copies the current field values into a new WwiseClipInfo.
/// </summary>
public class sfx_ui_dialogue_system_open_Asset {
	public static string clipName = "sfx_ui_dialogue_system_open";
	public static float volume = 0.7079458f;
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
