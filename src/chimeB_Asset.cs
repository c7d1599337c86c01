/// <summary>
/// One-shot clip "chimeB" at full volume 1, routed to Master_Audio_Bus_Bus; ReturnClip reads the
/// mutable static fields each time it builds a WwiseClipInfo.
/// </summary>
public class chimeB_Asset {
	public static string clipName = "chimeB";
	public static bool loop = false;
	public static float volume = 1;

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
		return Master_Audio_Bus_Bus.instance;
	}
	
}
