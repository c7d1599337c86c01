public class Mushroom_PuffAnticipation_Asset
{
    //Find this sfx at this clip name
    public static string clipName = "Mushroom_PuffAnticipation";

    //This changes the volume of this play instance
    public static float volume = 0.7079458f;
    /// <summary>
    /// This is a one-shot with volume 0.7079458, and it shares the short 15 falloff and NPC bus
    /// with MBot_StopScan_Asset.
    /// </summary>
    public static bool loop = false;

    public static WwiseClipInfo ReturnClip()
    {
        return new WwiseClipInfo(clipName,volume,1.0f,loop,string.Empty);
    }

    public static string ReturnStateGroupName()
    {
        return string.Empty;
    }

    public static float ReturnFadeInTime()
    {
        return 2.0f;
    }

    //The falloff distance for each and every instance of this clip
    public static float ReturnAttenuation()
    {
        return 15.0f;
    }

    public static AudioBus ReturnBusInstance()
    {
        return NPC_Bus.instance;
    }
}
