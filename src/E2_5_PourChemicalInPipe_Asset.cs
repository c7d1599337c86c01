/// <summary>
/// Supplies a non-looping clip on the player bus with attenuation 75 and volume 0.5011872.
/// ReturnClip builds a new WwiseClipInfo from the static name, volume and loop fields on each call.
/// </summary>
public class E2_5_PourChemicalInPipe_Asset {
    
	public static string clipName = "E2_5_PourChemicalInPipe";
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
        return 75f;
    }

    public static AudioBus ReturnBusInstance()
    {
        return Player_Bus.instance;
    }

};
