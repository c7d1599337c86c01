/// <summary>
/// Supplies a one-shot music clip. Because loop has no initializer, it starts false. ReturnClip
/// builds a new WwiseClipInfo from the static fields on every call, and the bus getter returns the
/// music bus.
/// </summary>
public class Area2_ArriveInDomesticMusic_Asset {
    
	public static string clipName = "Area2_ArriveInDomesticMusic";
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
		return Music_Bus.instance;
	}

};
