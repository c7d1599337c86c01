/// <summary>
/// Looping clip "Slug_Idle_04" at volume 1; through Slug_Crawl_Asset it plays at 0.5623413 on
/// NPC_Bus rather than on Master_Audio_Bus_Bus as returned here.
/// </summary>
public class Slug_Idle_04_Asset {
	public static string clipName = "Slug_Idle_04";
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
