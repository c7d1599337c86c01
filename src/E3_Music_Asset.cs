/// <summary>
/// Picks the music by the AudioWrapper.E3_Music state: Opening or InDecon return that class's
/// looping clip, tagged with the state name, volume scaled by this volume (1 × 1 = 1); any other
/// state yields a clip named NULL, which E3_Music skips or fades to silence. The non-empty group
/// name makes E3_Music loop and crossfade over 2 seconds on Music_Bus, range 500.
/// </summary>
public class E3_Music_Asset
{
	public static float volume = 1f;

	public static WwiseClipInfo ReturnClip()
	{
		WwiseClipInfo wwiseClipInfo;
		switch (AudioWrapper.E3_Music)
		{
		case "Opening":
			wwiseClipInfo = E3_Music_Opening_Asset.ReturnClip();
			wwiseClipInfo.initialStateName = "Opening";
			wwiseClipInfo.volume *= volume;
			return wwiseClipInfo;
		case "InDecon":
			wwiseClipInfo = E3_Music_InDecon_Asset.ReturnClip();
			wwiseClipInfo.initialStateName = "InDecon";
			wwiseClipInfo.volume *= volume;
			return wwiseClipInfo;
		default:
			wwiseClipInfo = E3_Music_Opening_Asset.ReturnClip();
			wwiseClipInfo.clipName = "NULL";
			wwiseClipInfo.volume *= volume;
			return wwiseClipInfo;
		}
	}

	public static string ReturnStateGroupName()
	{
		return "E3_Music";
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
}
