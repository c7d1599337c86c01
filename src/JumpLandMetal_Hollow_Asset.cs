/// <summary>
/// Picks one of three hollow-metal landing clips at random and scales it by the static volume
/// field. JumpLand_Asset uses it for the "Metal" surface, and the remaining methods return
/// constants with Player_Bus as the bus.
/// </summary>
public class JumpLandMetal_Hollow_Asset
{
	public static float volume = 1f;
	public static WwiseClipInfo ReturnClip()
	{
		WwiseClipInfo result;
		// Range(0, 3) gives 0, 1 or 2, one value per clip.
		switch(UnityEngine.Random.Range(0, 3))
		{
			case 0:
			result = sfx_mc_fs_metal_hollow_jump_land_01_Asset.ReturnClip();
			result.volume *= volume;
			return result;
			case 1:
			result = sfx_mc_fs_metal_hollow_jump_land_02_Asset.ReturnClip();
			result.volume *= volume;
			return result;
			case 2:
			result = sfx_mc_fs_metal_hollow_jump_land_03_Asset.ReturnClip();
			result.volume *= volume;
			return result;
			default:
			result = sfx_mc_fs_metal_hollow_jump_land_01_Asset.ReturnClip();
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
