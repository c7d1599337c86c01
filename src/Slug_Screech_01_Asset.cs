/// <summary>
/// One-shot clip "Slug_Screech_01" at volume 1 and one of four variants that Slug_Screech_Asset
/// picks at random and scales to 0.6309574, with attenuation 15 on NPC_Bus.
/// </summary>
public class Slug_Screech_01_Asset {
	public static string clipName = "Slug_Screech_01";
	public static bool loop = false;
	public static float volume = 1;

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
