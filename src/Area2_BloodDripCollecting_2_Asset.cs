/// <summary>
/// Supplies the second of three non-looping drip clips, at volume 1 on the master bus.
/// E2_2_SlugBloodDripGlass_Asset picks it when its random index is 1 and multiplies the returned
/// volume.
/// </summary>
public class Area2_BloodDripCollecting_2_Asset {

	public static string clipName = "Area2_BloodDripCollecting_2";
	public static float volume = 1;
	public static bool loop;

	public static WwiseClipInfo ReturnClip()
	{
		return new WwiseClipInfo(clipName, volume, 1, loop);
	}

	public static string ReturnStateGroupName() {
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
		return Master_Audio_Bus_Bus.instance;
	}
};
