/// <summary>
/// Supplies a looping music clip. ReturnClip reads the static name, volume and loop fields on each
/// call. The other getters return a fixed fade-in, attenuation 500, an empty state group name and
/// the music bus.
/// </summary>
public class Area2_AmbushMusic_Asset {
    
	public static string clipName = "Area2_AmbushMusic";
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
