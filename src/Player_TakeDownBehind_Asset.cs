public class Player_TakeDownBehind_Asset
{
    //Find this sfx at this clip name
    public static string clipName = "Player_TakeDownBehind";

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
        // This matches Player_TakeDownVault_Asset: volume 0.7943282, 30 falloff, Player_Bus.
        return 30.0f;
    }

    public static AudioBus ReturnBusInstance()
    {
        return Player_Bus.instance;
    }
}
