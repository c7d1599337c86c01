/// <summary>
/// One-shot clip "sfx_ui_tutorial_show" at volume 0.7079458 on UI_Bus, with fixed fade-in 2 and
/// attenuation 500; ReturnClip builds a fresh WwiseClipInfo each time.
/// </summary>
public class sfx_ui_tutorial_show_Asset {
	public static string clipName = "sfx_ui_tutorial_show";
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
