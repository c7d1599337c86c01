public class Player_HeartBeatLoop_Asset
{
    //Find this sfx at this clip name
    public static string clipName = "Player_HeartBeatLoop";

    //This changes the volume of this play instance
    public static float volume = 0.3162278f;
    /// <summary>
    /// This is a looping clip. Nothing in this class ends it, so whoever starts it has to stop it.
    /// </summary>
    public static bool loop = true;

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
        return 500.0f;
    }

    public static AudioBus ReturnBusInstance()
    {
        return UI_Bus.instance;
    }
}
