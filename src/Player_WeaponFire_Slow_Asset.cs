/// <summary>
/// Returns one of three slow-fire variants at random, with its volume scaled by the shared factor
/// and its pitch set to a fresh random value on each call. Attenuation, bus, fade-in and state
/// group come from this wrapper's own getters.
/// </summary>
public class Player_WeaponFire_Slow_Asset
{
    /// <summary>
    /// Variant 01 at volume 1.0 comes out at 0.6309574 after scaling.
    /// </summary>
    public static float volume = 0.6309574f;

    //Pick a clip at random to play
    public static WwiseClipInfo ReturnClip()
    {
        int randomInt = UnityEngine.Random.Range(0, 3);

        if (randomInt == 0)
        {
            WwiseClipInfo wClip = Player_WeaponFire_Slow_01_Asset.ReturnClip();
            wClip.volume *= volume;
            // Float Range includes both ends, so pitch lands anywhere from 0.8958333 to 1.104167,
            // replacing whatever pitch the variant's clip info held.
            wClip.pitch = UnityEngine.Random.Range(0.8958333f,1.104167f);
            return wClip;
        }

        if (randomInt == 1)
        {
            WwiseClipInfo wClip = Player_WeaponFire_Slow_02_Asset.ReturnClip();
            wClip.volume *= volume;
            wClip.pitch = UnityEngine.Random.Range(0.8958333f,1.104167f);
            return wClip;
        }

        if (randomInt == 2)
        {
            WwiseClipInfo wClip = Player_WeaponFire_Slow_03_Asset.ReturnClip();
            wClip.volume *= volume;
            wClip.pitch = UnityEngine.Random.Range(0.8958333f,1.104167f);
            return wClip;
        }

        //Default return
        {
            WwiseClipInfo wClip = Player_WeaponFire_Slow_01_Asset.ReturnClip();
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
        return Player_Bus.instance;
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
