/// <summary>
/// Supplies a looping music clip on the music bus. ReturnStateGroupName returns an empty string,
/// and ReturnClip creates a new WwiseClipInfo from the static fields on every call.
/// </summary>
public class Area2_MainframeEscape_Asset {
    
	public static string clipName = "Area2_MainframeEscape";
	public static float volume = 0.5623413f;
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
