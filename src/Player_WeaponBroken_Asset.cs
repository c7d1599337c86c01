public class Player_WeaponBroken_Asset
{
    //Find this sfx at this clip name
    public static string clipName = "Player_WeaponBroken";

    //This changes the volume of this play instance
    public static float volume = 0.7943282f;
    /// <summary>
    /// This shares volume 0.7943282 with both takedown sounds, but uses 75 falloff rather than
    /// their 30.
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
