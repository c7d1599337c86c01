/*
 * Picks one of five carpet landing clips at random and scales it by this group's volume. The
 * remaining getters report fixed playback settings for the group. ReturnClip asks the chosen
 * variant class for a new WwiseClipInfo, which already carries the variant's own volume. It then
 * multiplies that volume by the static field here, so the two gains combine.
 */
using UnityEngine;
using System;

public class JumpLandCarpet_Asset
{
    public JumpLandCarpet_Asset() { }

    /// <summary>
    /// Group gain, shared by every clip ReturnClip returns; a variant at 1 with this field at 0.5
    /// comes back at 0.5.
    /// </summary>
    public static float volume = 1;

    public static WwiseClipInfo ReturnClip()
    {
        // The integer overload of Random.Range excludes its upper bound, so index is 0 to 4 with
        // equal odds, one value per variant.
        int index = UnityEngine.Random.Range(0,5);

        if (index == 0)
        {
            var clip = sfx_mc_fs_carpet_jump_land_01_Asset.ReturnClip();
            clip.volume *= volume;
            return clip;
        }
        else if (index == 1)
        {
            var clip = sfx_mc_fs_carpet_jump_land_02_Asset.ReturnClip();
            clip.volume *= volume;
            return clip;
        }
        else if (index == 2)
        {
            var clip = sfx_mc_fs_carpet_jump_land_03_Asset.ReturnClip();
            clip.volume *= volume;
            return clip;
        }
        else if (index == 3)
        {
            var clip = sfx_mc_fs_carpet_jump_land_04_Asset.ReturnClip();
            clip.volume *= volume;
            return clip;
        }
        else if (index == 4)
        {
            var clip = sfx_mc_fs_carpet_jump_land_05_Asset.ReturnClip();
            clip.volume *= volume;
            return clip;
        }
        else
        {
            var clip = sfx_mc_fs_carpet_jump_land_01_Asset.ReturnClip();
            clip.volume *= volume;
            return clip;
        }


    }

    public static float ReturnAttenuation()
    {
        return 500;
    }

    /// <summary>
    /// Carpet landings go to the master bus, while the grass, water and wet-cement groups return
    /// the player bus.
    /// </summary>
    public static AudioBus ReturnBusInstance()
    {
        return Master_Audio_Bus_Bus.instance;
    }
    public static float ReturnFadeInTime()
    {
        return 2f; 
    }

    public static string ReturnStateGroupName()
    {
        return string.Empty; 
    }
    
}
