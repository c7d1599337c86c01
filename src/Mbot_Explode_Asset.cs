/// <summary>
/// Picks one of two explosion variants at random and scales its volume by this class's shared
/// volume factor. The attenuation, bus, fade-in time and state group come from this wrapper's own
/// getters rather than from the chosen variant.
/// </summary>
public class Mbot_Explode_Asset
{
    public static float volume = 1.0f;

    //Pick a clip at random to play
    public static WwiseClipInfo ReturnClip()
    {
        // Integer Range excludes its upper bound, so this yields 0 or 1, each about equally
        // likely.
        int randomInt = UnityEngine.Random.Range(0, 2);

        if (randomInt == 0)
        {
            WwiseClipInfo wClip = MBot_Explode_01_Asset.ReturnClip();
            wClip.volume *= volume;
            return wClip;
        }

        if (randomInt == 1)
        {
            WwiseClipInfo wClip = MBot_Explode_02_Asset.ReturnClip();
            wClip.volume *= volume;
            return wClip;
        }

        //Default return
        {
            WwiseClipInfo wClip = MBot_Explode_01_Asset.ReturnClip();
            wClip.volume *= volume;
            return wClip;
        }
    }

    public static float ReturnAttenuation()
    {
        return 75.0f;
    }

    public static AudioBus ReturnBusInstance()
    {
        return NPC_Bus.instance;
    }

    public static float ReturnFadeInTime()
    {
        return 2.0f;
    }

    public static string ReturnStateGroupName()
    {
        return string.Empty;
    }
}
