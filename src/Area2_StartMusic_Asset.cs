/// <summary>
/// Supplies a non-looping music clip at volume 1 on the music bus; it does not loop because loop
/// has no initializer and defaults to false. The other getters return fixed values: fade-in 2 and
/// attenuation 500.
/// </summary>
public class Area2_StartMusic_Asset {
    
	public static string clipName = "Area2_StartMusic";
	public static float volume = 1;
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
