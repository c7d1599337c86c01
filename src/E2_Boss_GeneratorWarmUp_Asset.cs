/// <summary>
/// Supplies a non-looping clip on the NPC bus with attenuation 30. It differs from the recharge and
/// power-down assets only in its name and its higher volume of 0.7943282.
/// </summary>
public class E2_Boss_GeneratorWarmUp_Asset {
    
	public static string clipName = "E2_Boss_GeneratorWarmUp";
	public static float volume = 0.7943282f;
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
        return 30f;
    }

    public static AudioBus ReturnBusInstance()
    {
        return NPC_Bus.instance;
    }

};
