/// <summary>
/// Supplies a looping clip on the NPC bus with attenuation 30 and volume 0.3162278. ReturnClip
/// passes the static name, volume and loop (true) into a new WwiseClipInfo on each call.
/// </summary>
public class E2_5_SlugQueenIdle_Asset {
    
	public static string clipName = "E2_5_SlugQueenIdle";
	public static float volume = 0.3162278f;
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
        return 30f;
    }

    public static AudioBus ReturnBusInstance()
    {
        return NPC_Bus.instance;
    }

};
