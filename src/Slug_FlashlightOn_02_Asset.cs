/// <summary>
/// Looping clip "Slug_FlashlightOn_02" at volume 1, picked at random by Slug_FlashlightOn_Asset,
/// which multiplies it to 0.7943282 and returns attenuation 30 on NPC_Bus instead of 500.
/// </summary>
public class Slug_FlashlightOn_02_Asset {
	public static string clipName = "Slug_FlashlightOn_02";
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
