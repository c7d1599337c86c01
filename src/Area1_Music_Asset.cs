/// <summary>
/// Selects the music from the string AudioWrapper.Area1_Music. "main" gives the curious clip,
/// "bottom" the eerie clip and "combat" the combat clip, each tagged with that string as
/// initialStateName. Any other value, null included, gives the curious clip renamed "NULL". Volume
/// is then multiplied by 0.7079458, so combat plays at 0.7943282 × 0.7079458 ≈ 0.562. The state
/// group is "Area1_Music" on the music bus.
/// </summary>
public class Area1_Music_Asset
{
	public static float volume = 0.7079458f;

	public static WwiseClipInfo ReturnClip()
	{
		WwiseClipInfo wwiseClipInfo;
		switch (AudioWrapper.Area1_Music)
		{
		case "main":
			wwiseClipInfo = Area1_Music_Curious_Asset.ReturnClip();
			wwiseClipInfo.initialStateName = "main";
			wwiseClipInfo.volume *= volume;
			return wwiseClipInfo;
		case "bottom":
			wwiseClipInfo = Area1_Music_Below_Eerie_Asset.ReturnClip();
			wwiseClipInfo.initialStateName = "bottom";
			wwiseClipInfo.volume *= volume;
			return wwiseClipInfo;
		case "combat":
			wwiseClipInfo = Combat_Music_Asset.ReturnClip();
			wwiseClipInfo.initialStateName = "combat";
			wwiseClipInfo.volume *= volume;
			return wwiseClipInfo;
		default:
			wwiseClipInfo = Area1_Music_Curious_Asset.ReturnClip();
			wwiseClipInfo.clipName = "NULL";
			wwiseClipInfo.volume *= volume;
			return wwiseClipInfo;
		}
	}

	public static float ReturnAttenuation()
	{
		return 500f;
	}

	public static AudioBus ReturnBusInstance()
	{
		return Music_Bus.instance;
	}

	public static string ReturnStateGroupName()
	{
		return "Area1_Music";
	}

	public static float ReturnFadeInTime()
	{
		return 2f;
	}
}
