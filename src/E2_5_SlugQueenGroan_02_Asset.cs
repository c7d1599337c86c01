/// <summary>
/// Supplies the second of two non-looping groan clips, at volume 1 on the master bus.
/// E2_5_SlugQueenGroan_Asset returns it for random index 1 after scaling its volume.
/// </summary>
public class E2_5_SlugQueenGroan_02_Asset {

	public static string clipName = "E2_5_SlugQueenGroan_02";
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
