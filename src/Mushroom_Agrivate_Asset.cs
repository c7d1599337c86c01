public class Mushroom_Agrivate_Asset
{
    //Find this sfx at this clip name
    public static string clipName = "Mushroom_Agrivate";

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
        // Every instance uses this fixed distance. 112.5 lies between the 75 used by player sounds
        // and the 500 on variant clips.
        return 112.5f;
    }

    public static AudioBus ReturnBusInstance()
    {
        return NPC_Bus.instance;
    }
}
