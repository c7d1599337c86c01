/// <summary>
/// Supplies a looping ambience clip. It returns the same fade-in, attenuation and bus as
/// Area2_FliesHigh_Asset, but with a different name and a volume of 0.5011872 instead of 0.3548134.
/// </summary>
public class Area2_FliesLow_Asset {
    
	public static string clipName = "Area2_FliesLow";
	public static float volume = 0.5011872f;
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
        return 15f;
    }

    public static AudioBus ReturnBusInstance()
    {
        return Ambience_Bus.instance;
    }

};
