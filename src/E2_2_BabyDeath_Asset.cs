/// <summary>
/// Supplies a non-looping clip on the player bus at volume 0.7079458 with attenuation 500.
/// ReturnClip creates a new WwiseClipInfo from the static fields each time it is called.
/// </summary>
public class E2_2_BabyDeath_Asset {
    
	public static string clipName = "E2_2_BabyDeath";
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
        return 500f;
	}
	
	public static AudioBus ReturnBusInstance()
	{
		return Player_Bus.instance;
	}
};
