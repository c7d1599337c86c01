/// <summary>
/// Looping clip "Slug_Eat_02" at volume 1; Slug_Eat_Asset draws it as one of five variants and
/// scales it to 0.2511886, with attenuation 15 on NPC_Bus.
/// </summary>
public class Slug_Eat_02_Asset {
	public static string clipName = "Slug_Eat_02";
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
