/// <summary>
/// Wraps clipName with its static volume and loop into a new WwiseClipInfo. JumpGrass_Asset picks
/// it for case 2.
/// </summary>
public class sfx_mc_fs_grass_jump_03_Asset
{
	public static string clipName = "sfx_mc_fs_grass_jump_03";
	public static float volume = 1f;
	public static bool loop = false;
	public static WwiseClipInfo ReturnClip()
	{
		// Reads the static fields anew on every call, so later edits apply to the next clip.
		return new WwiseClipInfo(clipName, volume, 1f, loop, string.Empty);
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
		return Master_Audio_Bus_Bus.instance;
	}
}
