/// <summary>
/// Supplies a non-looping clip on the player bus with attenuation 45 and volume 0.7079458. The loop
/// field defaults to false, and the fade-in time returned is 2.
/// </summary>
public class E2_FadeIn_Asset {
    
	public static string clipName = "E2_FadeIn";
	public static float volume = 0.7079458f;
    public static bool loop;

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
		return 45f;
	}
	
	public static AudioBus ReturnBusInstance()
	{
		return Player_Bus.instance;
	}
};
