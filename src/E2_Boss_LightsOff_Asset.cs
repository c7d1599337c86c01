/// <summary>
/// Supplies a non-looping clip on the player bus with attenuation 22.5. It matches
/// E2_Boss_LightsOn_Asset except for its name and its lower volume of 0.5623413 against 0.6309574.
/// </summary>
public class E2_Boss_LightsOff_Asset {

	public static string clipName = "E2_Boss_LightsOff";
	public static float volume = 0.5623413f;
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
