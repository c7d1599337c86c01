public class Player_PullUp_Asset
{
    //Find this sfx at this clip name
    public static string clipName = "Player_PullUp";

    //This changes the volume of this play instance
    public static float volume = 0.2511886f;
    /// <summary>
    /// This is a one-shot at 0.2511886, the same volume as the flashlight sound. It uses Player_Bus
    /// and 75 falloff.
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
