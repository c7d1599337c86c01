/// <summary>
/// Looping clip "Slug_FlashlightOn_03" at volume 1, reached when Slug_FlashlightOn_Asset rolls
/// index 2; that class scales it to 0.7943282 and routes it to NPC_Bus.
/// </summary>
public class Slug_FlashlightOn_03_Asset {
	public static string clipName = "Slug_FlashlightOn_03";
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
