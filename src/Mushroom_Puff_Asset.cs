/// <summary>
/// Returns the clip info of one of three puff variants chosen uniformly at random, scaled by the
/// shared volume. Attenuation, bus, fade-in and state group are fixed here.
/// </summary>
public class Mushroom_Puff_Asset
{
    public static float volume = 1.0f;

    //Pick a clip at random to play
    public static WwiseClipInfo ReturnClip()
    {
        // Yields 0, 1 or 2, and each branch below handles one value.
        int randomInt = UnityEngine.Random.Range(0, 3);

        if (randomInt == 0)
        {
            WwiseClipInfo wClip = Mushroom_Puff_01_Asset.ReturnClip();
            // With both factors at 1.0 the result stays 1.0, while lowering this class's volume to
            // 0.5 would give 0.5.
            wClip.volume *= volume;
            return wClip;
        }

        if (randomInt == 1)
        {
            WwiseClipInfo wClip = Mushroom_Puff_02_Asset.ReturnClip();
            wClip.volume *= volume;
            return wClip;
        }

        if (randomInt == 2)
        {
            WwiseClipInfo wClip = Mushroom_Puff_03_Asset.ReturnClip();
            wClip.volume *= volume;
            return wClip;
        }

        //Default return
        {
            WwiseClipInfo wClip = Mushroom_Puff_01_Asset.ReturnClip();
            wClip.volume *= volume;
            return wClip;
        }
    }

    public static float ReturnAttenuation()
    {
        return 15.0f;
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
