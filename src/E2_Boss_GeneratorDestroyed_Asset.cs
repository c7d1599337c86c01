/// <summary>
/// Supplies a non-looping clip on the NPC bus at volume 0.6309574 with attenuation 22.5. The loop
/// field has no initializer, so it is false when ReturnClip builds the WwiseClipInfo.
/// </summary>
public class E2_Boss_GeneratorDestroyed_Asset {
    
	public static string clipName = "E2_Boss_GeneratorDestroyed";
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
        return NPC_Bus.instance;
    }

};
