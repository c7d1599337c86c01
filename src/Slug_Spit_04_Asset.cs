/// <summary>
/// Settings for the one-shot clip "Slug_Spit_04" at volume 1: ReturnClip builds a new WwiseClipInfo
/// from the public fields on every call, and the clip goes to Master_Audio_Bus_Bus with attenuation
/// 500.
/// </summary>
public class Slug_Spit_04_Asset {
	public static string clipName = "Slug_Spit_04";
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
