public class sfx_mc_powerup_switchon_Asset
{
    //Find this sfx at this clip name
    public static string clipName = "sfx_mc_powerup_switchon";

    //This changes the volume of this play instance
    public static float volume = 1.0f;
    /// <summary>
    /// This is a one-shot on Player_Bus. The full 1.0 volume is passed through unscaled because no
    /// group wraps it.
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
