/// <summary>
/// Supplies a non-looping clip on the NPC bus with attenuation 22.5. ReturnClip reads the static
/// volume of 0.5011872 and the loop field at call time, so later edits to them take effect.
/// </summary>
public class E2_Boss_Die_Asset {
    
	public static string clipName = "E2_Boss_Die";
	public static float volume = 0.5011872f;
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
