/// <summary>
/// Picks one of five force-field damage variants at random and returns its clip info with the
/// volume scaled by this class's factor. Attenuation 75 and the player bus come from this wrapper,
/// not from the variants, which report 500 and the master bus.
/// </summary>
public class Player_ForceField_Damaged_Asset
{
    /// <summary>
    /// Multiplied into each variant's own volume, so every variant currently plays at 1.0 ×
    /// 0.3162278 = 0.3162278.
    /// </summary>
    public static float volume = 0.3162278f;

    //Pick a clip at random to play
    public static WwiseClipInfo ReturnClip()
    {
        // Range(0, 5) gives 0 to 4, one value per variant.
        int randomInt = UnityEngine.Random.Range(0, 5);

        if (randomInt == 0)
        {
            WwiseClipInfo wClip = Player_ForceFieldDamaged_01_Asset.ReturnClip();
            wClip.volume *= volume;
            return wClip;
        }

        if (randomInt == 1)
        {
            WwiseClipInfo wClip = Player_ForceFieldDamaged_02_Asset.ReturnClip();
            wClip.volume *= volume;
            return wClip;
        }

        if (randomInt == 2)
        {
            WwiseClipInfo wClip = Player_ForceFieldDamaged_03_Asset.ReturnClip();
            wClip.volume *= volume;
            return wClip;
        }

        if (randomInt == 3)
        {
            WwiseClipInfo wClip = Player_ForceFieldDamaged_04_Asset.ReturnClip();
            wClip.volume *= volume;
            return wClip;
        }

        if (randomInt == 4)
        {
            WwiseClipInfo wClip = Player_ForceFieldDamaged_05_Asset.ReturnClip();
            wClip.volume *= volume;
            return wClip;
        }

        //Default return
        {
            WwiseClipInfo wClip = Player_ForceFieldDamaged_01_Asset.ReturnClip();
            wClip.volume *= volume;
            return wClip;
        }
    }

    public static float ReturnAttenuation()
    {
        // Fixed for the wrapper no matter which variant ReturnClip chose.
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
