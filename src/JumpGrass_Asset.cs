/// <summary>
/// Chooses among four grass jump clips at random and multiplies the chosen clip's volume by the
/// static volume field. It also returns fixed attenuation, fade-in and state-group values, with
/// Player_Bus as the bus.
/// </summary>
public class JumpGrass_Asset
{
	public static float volume = 1f;
	public static WwiseClipInfo ReturnClip()
	{
		WwiseClipInfo result;
		// Range(0, 4) yields 0 to 3 because the integer overload's upper bound is exclusive, so
		// each of cases 0 to 3 gets about a quarter of calls.
		switch(UnityEngine.Random.Range(0, 4))
		{
			case 0:
			result = sfx_mc_fs_grass_jump_01_Asset.ReturnClip();
			result.volume *= volume;
			return result;
			case 1:
			result = sfx_mc_fs_grass_jump_02_Asset.ReturnClip();
			result.volume *= volume;
			return result;
			case 2:
			result = sfx_mc_fs_grass_jump_03_Asset.ReturnClip();
			result.volume *= volume;
			return result;
			case 3:
			result = sfx_mc_fs_grass_jump_04_Asset.ReturnClip();
			result.volume *= volume;
			return result;
			default:
			result = sfx_mc_fs_grass_jump_01_Asset.ReturnClip();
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
