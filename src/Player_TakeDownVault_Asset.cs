public class Player_TakeDownVault_Asset
{
    //Find this sfx at this clip name
    public static string clipName = "Player_TakeDownVault";

    //This changes the volume of this play instance
    public static float volume = 0.7943282f;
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
        // 30 is shorter than the 75 most player sounds use. Player_TakeDownBehind_Asset uses the
        // same value.
        return 30.0f;
    }

    public static AudioBus ReturnBusInstance()
    {
        return Player_Bus.instance;
    }
}
