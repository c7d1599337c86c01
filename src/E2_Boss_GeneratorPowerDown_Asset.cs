/// <summary>
/// Supplies a non-looping clip on the NPC bus at volume 0.7079458 with attenuation 30. Every value
/// it returns matches E2_Boss_GeneratorRecharge_Asset except the clip name.
/// </summary>
public class E2_Boss_GeneratorPowerDown_Asset {
    
	public static string clipName = "E2_Boss_GeneratorPowerDown";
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
