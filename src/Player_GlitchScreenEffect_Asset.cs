/// <summary>
/// This one goes to UI_Bus rather than Player_Bus. The 500 falloff matches the variant clips, not
/// the 75 player sounds.
/// </summary>
public class Player_GlitchScreenEffect_Asset
{
    //Find this sfx at this clip name
    public static string clipName = "Player_GlitchScreenEffect";

    //This changes the volume of this play instance
    public static float volume = 0.4466836f;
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
        return UI_Bus.instance;
    }
}
