/// <summary>
/// Supplies a looping music clip on the music bus. ReturnClip reads the public static fields at
/// call time, so any code that changes volume or loop changes every clip built here afterwards.
/// </summary>
public class Area2_DroidDeathMusic_Asset {
    
	public static string clipName = "Area2_DroidDeathMusic";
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
		return 500f;
	}
	
	public static AudioBus ReturnBusInstance()
	{
		return Music_Bus.instance;
	}

};
