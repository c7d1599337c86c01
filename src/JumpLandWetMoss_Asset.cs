/*
 * Picks one of three wet-moss landing clips at random and scales the clip's volume by this group's
 * static volume. The remaining getters return fixed settings for the group, including the master
 * bus.
 */
using UnityEngine;
using System;

public class JumpLandWetMoss_Asset
{
    public JumpLandWetMoss_Asset() { }

    /// <summary>
    /// Multiplied into the chosen variant's volume, so 0.5 here halves whichever clip is picked.
    /// </summary>
    public static float volume = 1;

    public static WwiseClipInfo ReturnClip()
    {
        // Index is 0, 1 or 2, because the integer Random.Range excludes 3.
        int index = UnityEngine.Random.Range(0,3);

        if (index == 0)
        {
            var clip = sfx_mc_fs_wetmoss_jump_land_01_Asset.ReturnClip();
            clip.volume *= volume;
            return clip;
        }
        else if (index == 1)
        {
            var clip = sfx_mc_fs_wetmoss_jump_land_02_Asset.ReturnClip();
            clip.volume *= volume;
            return clip;
        }
        else if (index == 2)
        {
            var clip = sfx_mc_fs_wetmoss_jump_land_03_Asset.ReturnClip();
            clip.volume *= volume;
            return clip;
        }
        else
        {
            var clip = sfx_mc_fs_wetmoss_jump_land_01_Asset.ReturnClip();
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
