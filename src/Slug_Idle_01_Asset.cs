/// <summary>
/// Looping clip "Slug_Idle_01" at a base volume of 0.3162278, lower than the other idle variants;
/// Slug_Crawl_Asset multiplies it by 0.5623413, which gives about 0.178.
/// </summary>
public class Slug_Idle_01_Asset {
	public static string clipName = "Slug_Idle_01";
	public static float volume = 0.3162278f;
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
		return Master_Audio_Bus_Bus.instance;
	}
	
}
