/// <summary>
/// Looping clip "Slug_Eat_04" at volume 1; through Slug_Eat_Asset it plays at 0.2511886, because
/// that class multiplies the new clip's volume by its own volume field.
/// </summary>
public class Slug_Eat_04_Asset {
	public static string clipName = "Slug_Eat_04";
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
