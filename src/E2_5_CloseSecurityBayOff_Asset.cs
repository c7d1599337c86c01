/// <summary>
/// ReturnClip wraps clipName, volume, pitch 1 and loop, false by default, in a WwiseClipInfo;
/// ReturnAttenuation gives 30.
/// </summary>
public class E2_5_CloseSecurityBayOff_Asset
{
	public static bool loop;

	public static string clipName = "E2_5_CloseSecurityBayOff";

	public static float volume = 1f;

	public static WwiseClipInfo ReturnClip()
	{
		return new WwiseClipInfo(clipName, volume, 1f, loop);
	}

	public static float ReturnAttenuation()
	{
		return 30f;
	}
}
