/// <summary>
/// Picks one of five carpet jump clips at random and scales the chosen clip's volume by this
/// class's shared static volume. The other methods return fixed playback settings, with
/// Master_Audio_Bus_Bus as the bus.
/// </summary>
public class JumpCarpet_Asset
{
	public static float volume = 1f;
	public static WwiseClipInfo ReturnClip()
	{
		WwiseClipInfo result;
		// Unity's integer Random.Range excludes its upper bound, so this draws 0 to 4 and each of
		// the five clips has a one-in-five chance.
		switch(UnityEngine.Random.Range(0, 5))
		{
			case 0:
			result = sfx_mc_fs_carpet_jump_01_Asset.ReturnClip();
			result.volume *= volume;
			return result;
			case 1:
			result = sfx_mc_fs_carpet_jump_02_Asset.ReturnClip();
			result.volume *= volume;
			return result;
			case 2:
			result = sfx_mc_fs_carpet_jump_03_Asset.ReturnClip();
			result.volume *= volume;
			return result;
			case 3:
			result = sfx_mc_fs_carpet_jump_04_Asset.ReturnClip();
			result.volume *= volume;
			return result;
			case 4:
			result = sfx_mc_fs_carpet_jump_05_Asset.ReturnClip();
			result.volume *= volume;
			return result;
			default:
			result = sfx_mc_fs_carpet_jump_01_Asset.ReturnClip();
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
