/// <summary>
/// Supplies a non-looping clip at volume 1 routed to the ambience bus with attenuation 500, unlike
/// the E2_1 panel and wire assets, which use the player bus. ReturnClip builds a new WwiseClipInfo
/// from the static fields on each call.
/// </summary>
public class E2_1_PlayerSpottedCrucifiedCorpse_Asset {

	public static string clipName = "E2_1_PlayerSpottedCrucifiedCorpse";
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
        return 500f;
    }
    
    public static AudioBus ReturnBusInstance()
    {
        return Ambience_Bus.instance;
    }

};
