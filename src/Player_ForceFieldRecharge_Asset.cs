public class Player_ForceFieldRecharge_Asset
{
    //Find this sfx at this clip name
    public static string clipName = "Player_ForceFieldRecharge";

    //This changes the volume of this play instance
    public static float volume = 0.4466836f;
    /// <summary>
    /// This is a one-shot at 0.4466836, the same volume as the glitch sound, but routed to
    /// Player_Bus instead of UI_Bus.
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
