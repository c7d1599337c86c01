/// <summary>
/// Holds only a clip name, volume and loop flag, which ReturnClip packs into clip info, plus a
/// fixed range of 30.
/// </summary>
public class E2_HandScanner_Gore_Asset
{
	public static bool loop;

	public static string clipName = "E2_HandScanner_Gore";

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
