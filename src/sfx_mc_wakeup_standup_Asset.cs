public class sfx_mc_wakeup_standup_Asset
{
    //Find this sfx at this clip name
    public static string clipName = "sfx_mc_wakeup_standup";

    //This changes the volume of this play instance
    public static float volume = 1.0f;
    /// <summary>
    /// This one-shot shares the 75 falloff and Player_Bus with the other player sounds. Changing
    /// loop affects every later call.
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
        return 75.0f;
    }

    public static AudioBus ReturnBusInstance()
    {
        return Player_Bus.instance;
    }
}
