/// <summary>
/// Looping clip "Slug_Eat_01" at volume 1 and one of five variants that Slug_Eat_Asset picks at
/// random and scales to 0.2511886; ReturnClip reads the fields at call time.
/// </summary>
public class Slug_Eat_01_Asset {
	public static string clipName = "Slug_Eat_01";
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
