/// <summary>
/// Every setting is a public static field that can be written to, so a change at runtime reaches
/// every later ReturnClip call.
/// </summary>
public class MBot_StopScan_Asset
{
    //Find this sfx at this clip name
    public static string clipName = "MBot_StopScan";

    //This changes the volume of this play instance
    public static float volume = 0.3981072f;
    public static bool loop = false;

    public static WwiseClipInfo ReturnClip()
    {
        // A new WwiseClipInfo is built on each call, so scaling its volume never changes the
        // static field.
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
