/// <summary>
/// Holds looping sound settings, with loop set to true. ReturnClip packs them into clip info, and
/// the only other setting is a range of 30.
/// </summary>
public class E2_ScannerActivate_Scan_Asset
{
	public static bool loop = true;

	public static string clipName = "E2_ScannerActivate_Scan";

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
