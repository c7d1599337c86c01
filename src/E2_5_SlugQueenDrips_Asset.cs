/// <summary>
/// Supplies a non-looping clip on the ambience bus with attenuation 500. The static volume of
/// 0.5011872 and the loop field are read into a new WwiseClipInfo whenever ReturnClip runs.
/// </summary>
public class E2_5_SlugQueenDrips_Asset {
    
	public static string clipName = "E2_5_SlugQueenDrips";
	public static float volume = 0.5011872f;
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
        return Ambience_Bus.instance;
    }

};
