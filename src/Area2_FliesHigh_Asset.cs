/// <summary>
/// Supplies a looping clip on the ambience bus, with an attenuation of 15 rather than the 500
/// returned by the music assets. ReturnClip builds a new WwiseClipInfo from the static fields on
/// each call.
/// </summary>
public class Area2_FliesHigh_Asset {

	public static string clipName = "Area2_FliesHigh";
	public static float volume = 0.3548134f;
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
