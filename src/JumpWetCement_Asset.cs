/// <summary>
/// Selects one of two wet-cement jump clips with equal odds and multiplies its volume by the static
/// volume field. The other methods return constants with Player_Bus.
/// </summary>
public class JumpWetCement_Asset
{
	public static float volume = 1f;
	public static WwiseClipInfo ReturnClip()
	{
		WwiseClipInfo result;
		switch(UnityEngine.Random.Range(0, 2))
		{
			case 0:
			result = sfx_mc_fs_wetcement_jump_01_Asset.ReturnClip();
			// With volume at 0.5, a clip built at 1 comes back at 0.5.
			result.volume *= volume;
			return result;
			case 1:
			result = sfx_mc_fs_wetcement_jump_02_Asset.ReturnClip();
			result.volume *= volume;
			return result;
			default:
			result = sfx_mc_fs_wetcement_jump_01_Asset.ReturnClip();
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
