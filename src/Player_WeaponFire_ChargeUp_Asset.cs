/// <summary>
/// Randomly returns one of three charge-up variants with its volume scaled by the shared factor
/// here. The other getters return this wrapper's fixed attenuation, bus, fade-in and state group.
/// </summary>
public class Player_WeaponFire_ChargeUp_Asset
{
    /// <summary>
    /// Each variant's clip volume is multiplied by this, so variant 01's 1.0 becomes 0.3162278.
    /// </summary>
    public static float volume = 0.3162278f;

    //Pick a clip at random to play
    public static WwiseClipInfo ReturnClip()
    {
        // Values 0, 1 and 2 select variants 01, 02 and 03 respectively.
        int randomInt = UnityEngine.Random.Range(0, 3);

        if (randomInt == 0)
        {
            // Variant 01 builds a new clip info, so scaling it here leaves that variant's static
            // volume unchanged.
            WwiseClipInfo wClip = Player_WeaponFire_ChargeUp_01_Asset.ReturnClip();
            wClip.volume *= volume;
            return wClip;
        }

        if (randomInt == 1)
        {
            WwiseClipInfo wClip = Player_WeaponFire_ChargeUp_02_Asset.ReturnClip();
            wClip.volume *= volume;
            return wClip;
        }

        if (randomInt == 2)
        {
            WwiseClipInfo wClip = Player_WeaponFire_ChargeUp_03_Asset.ReturnClip();
            wClip.volume *= volume;
            return wClip;
        }

        //Default return
        {
            WwiseClipInfo wClip = Player_WeaponFire_ChargeUp_01_Asset.ReturnClip();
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
