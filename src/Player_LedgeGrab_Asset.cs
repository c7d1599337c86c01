public class Player_LedgeGrab_Asset
{
    //Find this sfx at this clip name
    public static string clipName = "Player_LedgeGrab";

    //This changes the volume of this play instance
    public static float volume = 0.3162278f;
    /// <summary>
    /// Volume 0.3162278 goes to the clip as is. A caller's later changes to that clip's volume
    /// leave this field alone.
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
