/// <summary>
/// Supplies a non-looping clip on the NPC bus with attenuation 30 and volume 0.3548134. ReturnClip
/// passes these static values, with loop left false, into a new WwiseClipInfo on every call.
/// </summary>
public class E2_1_SecurityDroidCantFindPlayer_Asset {

	public static string clipName = "E2_1_SecurityDroidCantFindPlayer";
    public static float volume = 0.3548134f;
    public static bool loop;
    
    public static WwiseClipInfo ReturnClip()
    {
        return new WwiseClipInfo(clipName, volume, 1, loop);
    }
    
    public static string ReturnStateGroupName()     {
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
