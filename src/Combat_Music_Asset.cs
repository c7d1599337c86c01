/// <summary>
/// Looping track at volume 0.7943282 that Area1_Music_Asset returns for the "combat" state, further
/// multiplying it by 0.7079458. It has attenuation 500 on the master bus.
/// </summary>
public class Combat_Music_Asset
{
	public static string clipName = "Combat_Music";

	public static float volume = 0.7943282f;

	public static bool loop = true;

	public static WwiseClipInfo ReturnClip()
	{
		return new WwiseClipInfo(clipName, volume, 1f, loop);
	}

	public static string ReturnStateGroupName()
	{
		return "";
	}

	public static float ReturnFadeInTime()
	{
		return 2f;
	}

	public static float ReturnAttenuation()
	{
		return 500f;
	}

	public static AudioBus ReturnBusInstance()
	{
		return Master_Audio_Bus_Bus.instance;
	}
}
