/// <summary>
/// One-shot clip "Slug_Screech_04" at volume 1; through Slug_Screech_Asset it plays at 0.6309574 on
/// NPC_Bus instead of Master_Audio_Bus_Bus as returned here.
/// </summary>
public class Slug_Screech_04_Asset {
	public static string clipName = "Slug_Screech_04";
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
