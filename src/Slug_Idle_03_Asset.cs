/// <summary>
/// Looping clip "Slug_Idle_03" at volume 1, drawn at random by Slug_Crawl_Asset, which multiplies
/// it to 0.5623413 and returns attenuation 15 instead of 500.
/// </summary>
public class Slug_Idle_03_Asset {
	public static string clipName = "Slug_Idle_03";
	public static float volume = 1;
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
