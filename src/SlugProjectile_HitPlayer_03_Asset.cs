/// <summary>
/// One-shot clip "SlugProjectile_HitPlayer_03" at volume 1 and the third of four variants drawn by
/// SlugProjectile_HitPlayer_Asset, whose own attenuation 22.5 and NPC_Bus replace this 500 and
/// master bus.
/// </summary>
public class SlugProjectile_HitPlayer_03_Asset {
	public static string clipName = "SlugProjectile_HitPlayer_03";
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
