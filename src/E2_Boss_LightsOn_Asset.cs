/// <summary>
/// Supplies a non-looping clip on the player bus with attenuation 22.5 and volume 0.6309574. These
/// are the same volume and attenuation as E2_Boss_LampHit_Asset, under a different clip name.
/// </summary>
public class E2_Boss_LightsOn_Asset {

	public static string clipName = "E2_Boss_LightsOn";
	public static float volume = 0.6309574f;
	public static bool loop;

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
