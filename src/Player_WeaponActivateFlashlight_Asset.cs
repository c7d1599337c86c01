public class Player_WeaponActivateFlashlight_Asset
{
    //Find this sfx at this clip name
    public static string clipName = "Player_WeaponActivateFlashlight";

    //This changes the volume of this play instance
    public static float volume = 0.2511886f;
    /// <summary>
    /// The field is public static and writable, so one assignment changes the volume of every
    /// flashlight sound played afterwards.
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
