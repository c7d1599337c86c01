/// <summary>
/// Chooses one of four death variants uniformly and returns its clip info with the volume
/// multiplied by the shared static volume. The wrapper's own getters supply attenuation 22.5 and
/// the NPC bus, whatever the variants themselves report.
/// </summary>
public class Mushroom_DieNoPuff_Asset
{
    /// <summary>
    /// Public and static, so a change here alters the volume of every later pick from all four
    /// variants.
    /// </summary>
    public static float volume = 1.0f;

    //Pick a clip at random to play
    public static WwiseClipInfo ReturnClip()
    {
        // The upper bound is exclusive, so values 0 to 3 map one to one onto variants 01 to 04.
        int randomInt = UnityEngine.Random.Range(0, 4);

        if (randomInt == 0)
        {
            WwiseClipInfo wClip = Mushroom_DieNoPuff_01_Asset.ReturnClip();
            wClip.volume *= volume;
            return wClip;
        }

        if (randomInt == 1)
        {
            WwiseClipInfo wClip = Mushroom_DieNoPuff_02_Asset.ReturnClip();
            wClip.volume *= volume;
            return wClip;
        }

        if (randomInt == 2)
        {
            WwiseClipInfo wClip = Mushroom_DieNoPuff_03_Asset.ReturnClip();
            wClip.volume *= volume;
            return wClip;
        }

        if (randomInt == 3)
        {
            WwiseClipInfo wClip = Mushroom_DieNoPuff_04_Asset.ReturnClip();
            wClip.volume *= volume;
            return wClip;
        }

        //Default return
        {
            WwiseClipInfo wClip = Mushroom_DieNoPuff_01_Asset.ReturnClip();
            wClip.volume *= volume;
            return wClip;
        }
    }

    public static float ReturnAttenuation()
    {
        return 22.5f;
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
