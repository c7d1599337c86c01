/// <summary>
/// Supplies the fourth of four non-looping egg clips, at volume 1 on the master bus.
/// E2_5_EggDestroyed_Asset calls this ReturnClip for random index 3 and then scales the volume.
/// </summary>
public class E2_5_EggDestroyed_04_Asset {

	public static string clipName = "E2_5_EggDestroyed_04";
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
