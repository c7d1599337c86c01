/// <summary>
/// Supplies a looping music clip whose name field is "Boss_Music". ReturnClip wraps that name, the
/// volume and loop in a new WwiseClipInfo on each call, and the clip is routed to the music bus.
/// </summary>
public class Area2_BossMusic_Asset {

	public static string clipName = "Boss_Music";
	public static float volume = 0.4466836f;
	public static bool loop = true;

	public static WwiseClipInfo ReturnClip()
	{
        return new WwiseClipInfo(clipName, volume, 1, loop);
	}

	public static string ReturnStateGroupName()
	{
		return string.Empty;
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
		return Music_Bus.instance;
	}

};
