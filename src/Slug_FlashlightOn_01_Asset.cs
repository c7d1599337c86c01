/// <summary>
/// Looping clip "Slug_FlashlightOn_01" at volume 1 and one of three variants that
/// Slug_FlashlightOn_Asset draws and scales by 0.7943282; that class returns 30 and NPC_Bus in
/// place of these values.
/// </summary>
public class Slug_FlashlightOn_01_Asset {
	public static string clipName = "Slug_FlashlightOn_01";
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
