/// <summary>
/// Selects one of three water jump clips at random and scales it by the static volume field. It
/// reports Player_Bus along with fixed attenuation and fade-in values.
/// </summary>
public class JumpWater_Asset
{
	public static float volume = 1f;
	public static WwiseClipInfo ReturnClip()
	{
		WwiseClipInfo result;
		// The exclusive upper bound makes this 0, 1 or 2, so each clip plays about a third of the
		// time.
		switch(UnityEngine.Random.Range(0, 3))
		{
			case 0:
			result = sfx_mc_fs_water_jump_01_Asset.ReturnClip();
			result.volume *= volume;
			return result;
			case 1:
			result = sfx_mc_fs_water_jump_02_Asset.ReturnClip();
			result.volume *= volume;
			return result;
			case 2:
			result = sfx_mc_fs_water_jump_03_Asset.ReturnClip();
			result.volume *= volume;
			return result;
			default:
			result = sfx_mc_fs_water_jump_01_Asset.ReturnClip();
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
		return Player_Bus.instance;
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
