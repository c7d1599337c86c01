/// <summary>
/// One-shot clip "UI_LogFilePickedUpOrComputerViewed" at volume 0.5011872, routed to UI_Bus;
/// ReturnClip builds a new WwiseClipInfo from the public static fields whenever it is called.
/// </summary>
public class UI_LogFilePickedUpOrComputerViewed_Asset {
	public static string clipName = "UI_LogFilePickedUpOrComputerViewed";
	public static float volume = 0.5011872f;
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
