/// <summary>
/// One-shot clip "SlugProjectile_HitPlayer_04" at volume 1, the last random variant of
/// SlugProjectile_HitPlayer_Asset; callers going through that class get attenuation 22.5 on NPC_Bus
/// rather than 500 on Master_Audio_Bus_Bus.
/// </summary>
public class SlugProjectile_HitPlayer_04_Asset {
	public static string clipName = "SlugProjectile_HitPlayer_04";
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
