/*
 * Picks one of four wet-cement landing clips at random and multiplies the clip's volume by this
 * group's static volume. The remaining getters return fixed group settings. The group routes to
 * the player bus, while each variant class reports the master bus from its own ReturnBusInstance.
 */
using UnityEngine;
using System;

public class JumpLandWetCement_Asset
{
    public JumpLandWetCement_Asset() { }

    /// <summary>
    /// Group gain; changing it at runtime rescales every later wet-cement landing clip.
    /// </summary>
    public static float volume = 1;

    public static WwiseClipInfo ReturnClip()
    {
        // Integer Random.Range excludes the upper bound, giving 0 to 3 for the four variants.
        int index = UnityEngine.Random.Range(0,4);

        if (index == 0)
        {
            var clip = sfx_mc_fs_wetcement_jump_land_01_Asset.ReturnClip();
            clip.volume *= volume;
            return clip;
        }
        else if (index == 1)
        {
            var clip = sfx_mc_fs_wetcement_jump_land_02_Asset.ReturnClip();
            clip.volume *= volume;
            return clip;
        }
        else if (index == 2)
        {
            var clip = sfx_mc_fs_wetcement_jump_land_03_Asset.ReturnClip();
            clip.volume *= volume;
            return clip;
        }
        else if (index == 3)
        {
            var clip = sfx_mc_fs_wetcement_jump_land_04_Asset.ReturnClip();
            clip.volume *= volume;
            return clip;
        }
        else
        {
            var clip = sfx_mc_fs_wetcement_jump_land_01_Asset.ReturnClip();
            clip.volume *= volume;
            return clip;
        }


    }

    public static float ReturnAttenuation()
    {
        return 500;
    }

    public static AudioBus ReturnBusInstance()
    {
        return Player_Bus.instance;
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
