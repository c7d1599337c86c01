/// <summary>
/// ReturnClip wraps clipName, volume, pitch 1 and loop, set true here so the clip repeats, in a
/// WwiseClipInfo; ReturnAttenuation gives 30.
/// </summary>
public class E2_4_PushGenocideButton_Alarm_Asset
{
	public static bool loop = true;

	public static string clipName = "E2_4_PushGenocideButton_Alarm";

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
