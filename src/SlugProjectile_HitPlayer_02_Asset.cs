/// <summary>
/// One-shot clip "SlugProjectile_HitPlayer_02" at volume 1, picked at random by
/// SlugProjectile_HitPlayer_Asset. That group class returns attenuation 22.5 and NPC_Bus in place
/// of the 500 and Master_Audio_Bus_Bus given here.
/// </summary>
public class SlugProjectile_HitPlayer_02_Asset {
	public static string clipName = "SlugProjectile_HitPlayer_02";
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
