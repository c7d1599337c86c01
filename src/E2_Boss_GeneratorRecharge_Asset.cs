/// <summary>
/// Supplies a non-looping clip on the NPC bus with attenuation 30 and volume 0.7079458. These are
/// the same settings as E2_Boss_GeneratorPowerDown_Asset, but a different name is passed to
/// WwiseClipInfo.
/// </summary>
public class E2_Boss_GeneratorRecharge_Asset {
    
	public static string clipName = "E2_Boss_GeneratorRecharge";
	public static float volume = 0.7079458f;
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
