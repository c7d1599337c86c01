/// <summary>
/// One-shot clip "chimeF" at volume 1 on Master_Audio_Bus_Bus, with a constant fade-in of 2 and
/// attenuation of 500 returned by the fixed getters.
/// </summary>
public class chimeF_Asset {
	public static string clipName = "chimeF";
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
