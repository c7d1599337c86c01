/// <summary>
/// This is the last of five ForceFieldDamaged variants. The group's exclusive max of 5 must grow if
/// a sixth is added.
/// </summary>
public class Player_ForceFieldDamaged_05_Asset
{
    //Find this sfx at this clip name
    public static string clipName = "Player_ForceFieldDamaged_05";

    //This changes the volume of this play instance
    public static float volume = 1.0f;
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
        return 500.0f;
    }

    public static AudioBus ReturnBusInstance()
    {
        return Master_Audio_Bus_Bus.instance;
    }
}
