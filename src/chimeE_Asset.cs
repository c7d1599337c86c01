/// <summary>
/// One-shot clip "chimeE" at volume 1 routed to Master_Audio_Bus_Bus; changes to the public static
/// volume or loop fields reach every later ReturnClip result.
/// </summary>
public class chimeE_Asset {
	public static string clipName = "chimeE";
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
