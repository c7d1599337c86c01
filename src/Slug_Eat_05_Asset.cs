/// <summary>
/// Looping clip "Slug_Eat_05" at volume 1 and the fifth variant of Slug_Eat_Asset, reached when
/// that class's random index is 4, which then scales it to 0.2511886.
/// </summary>
public class Slug_Eat_05_Asset {
	public static string clipName = "Slug_Eat_05";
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
