public class Player_DeCloak_Asset
{
    //Find this sfx at this clip name
    public static string clipName = "Player_DeCloak";

    //This changes the volume of this play instance
    public static float volume = 1.0f;
    /// <summary>
    /// These settings mirror Player_Cloak_Asset. Keep the two classes in step if one of them
    /// changes.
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
