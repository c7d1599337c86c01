/// <summary>
/// One-shot clip "chimeG" at volume 1; ReturnClip builds a fresh WwiseClipInfo from the static
/// fields, and the bus getter returns Master_Audio_Bus_Bus.instance.
/// </summary>
public class chimeG_Asset {
	public static string clipName = "chimeG";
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
