/// <summary>
/// This is picked when the group draws 3. Volume 1.0 times the group's 0.3162278 gives 0.3162278.
/// </summary>
public class Player_ForceFieldDamaged_04_Asset
{
    //Find this sfx at this clip name
    public static string clipName = "Player_ForceFieldDamaged_04";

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
