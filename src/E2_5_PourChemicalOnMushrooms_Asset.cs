/// <summary>
/// Supplies a non-looping clip on the player bus at volume 1. Its attenuation of 75 and fade-in of
/// 2 match E2_5_PourChemicalInPipe_Asset, while its volume differs from that asset's 0.5011872.
/// </summary>
public class E2_5_PourChemicalOnMushrooms_Asset {

	public static string clipName = "E2_5_PourChemicalOnMushrooms";
    public static float volume = 1;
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
        return 75f;
    }
    
    public static AudioBus ReturnBusInstance()
    {
        return Player_Bus.instance;
    }

};
