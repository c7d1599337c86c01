/*
 * Picks one of two water landing clips at random and scales the clip's volume by this group's
 * static volume. The other getters report fixed settings, with the player bus for routing.
 */
using UnityEngine;
using System;

public class JumpLandWater_Asset
{
    public JumpLandWater_Asset() { }

    /// <summary>
    /// Combined by multiplication with the variant's volume on every ReturnClip call.
    /// </summary>
    public static float volume = 1;

    public static WwiseClipInfo ReturnClip()
    {
        // Range(0,2) yields 0 or 1 only, one value per water variant.
        int index = UnityEngine.Random.Range(0,2);

        if (index == 0)
        {
            var clip = sfx_mc_fs_water_jump_land_01_Asset.ReturnClip();
            clip.volume *= volume;
            return clip;
        }
        else if (index == 1)
        {
            var clip = sfx_mc_fs_water_jump_land_02_Asset.ReturnClip();
            clip.volume *= volume;
            return clip;
        }
        else
        {
            var clip = sfx_mc_fs_water_jump_land_01_Asset.ReturnClip();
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
