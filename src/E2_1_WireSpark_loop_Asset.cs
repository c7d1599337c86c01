/// <summary>
/// Supplies a looping clip on the player bus with attenuation 22.5 and volume 0.3548134. Here loop
/// is set to true, whereas the other E2_1 assets leave it false.
/// </summary>
public class E2_1_WireSpark_loop_Asset {

	public static string clipName = "E2_1_WireSpark_loop";
	public static float volume = 0.3548134f;
	public static bool loop = true;

	public static WwiseClipInfo ReturnClip()
	{
        return new WwiseClipInfo(clipName, volume, 1, loop);
	}

	public static string ReturnStateGroupName()
	{
		return string.Empty;
	}

	public static float ReturnFadeInTime()
	{
		return 2f;
        }

    public static float ReturnAttenuation()
    {
        return 22.5f;
    }

    public static AudioBus ReturnBusInstance()
    {
        return Player_Bus.instance;
    }

};
