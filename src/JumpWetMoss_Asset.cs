/// <summary>
/// Picks one of three wet-moss jump clips at random and scales the clip's volume by the static
/// volume field. It reports Master_Audio_Bus_Bus rather than Player_Bus as its bus.
/// </summary>
public class JumpWetMoss_Asset
{
	public static float volume = 1f;
	public static WwiseClipInfo ReturnClip()
	{
		WwiseClipInfo result;
		// Draws 0 to 2 because the upper bound is exclusive, so case 2 is the last one reached.
		switch(UnityEngine.Random.Range(0, 3))
		{
			case 0:
			result = sfx_mc_fs_wetmoss_jump_01_Asset.ReturnClip();
			result.volume *= volume;
			return result;
			case 1:
			result = sfx_mc_fs_wetmoss_jump_02_Asset.ReturnClip();
			result.volume *= volume;
			return result;
			case 2:
			result = sfx_mc_fs_wetmoss_jump_03_Asset.ReturnClip();
			result.volume *= volume;
			return result;
			default:
			result = sfx_mc_fs_wetmoss_jump_01_Asset.ReturnClip();
			result.volume *= volume;
			return result;
		}
	}
	public static float ReturnAttenuation()
	{
		return 500f;
	}
	public static AudioBus ReturnBusInstance()
	{
		return Master_Audio_Bus_Bus.instance;
	}
	public static float ReturnFadeInTime()
	{
		return 2f;
	}
	public static string ReturnStateGroupName()
	{
		return string.Empty;
	}
}
