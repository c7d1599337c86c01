public class Player_WeaponActivateLaserSight_Asset
{
    //Find this sfx at this clip name
    public static string clipName = "Player_WeaponActivateLaserSight";

    //This changes the volume of this play instance
    public static float volume = 0.3548134f;
    /// <summary>
    /// A new WwiseClipInfo is made on every call, so a caller that edits the returned clip affects
    /// only that instance.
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
