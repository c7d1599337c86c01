public class Player_CloakLoop_Asset
{
    //Find this sfx at this clip name
    public static string clipName = "Player_CloakLoop";

    //This changes the volume of this play instance
    public static float volume = 0.7079458f;
    /// <summary>
    /// This is a looping clip with a short 15 falloff. Nothing in this class ends it, so the caller
    /// has to stop it.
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
        return 15.0f;
    }

    public static AudioBus ReturnBusInstance()
    {
        return Player_Bus.instance;
    }
}
