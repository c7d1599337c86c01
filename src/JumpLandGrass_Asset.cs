/*
 * Picks one of four grass landing clips at random and multiplies the clip's volume by this group's
 * static volume. The other getters return fixed group settings. The group routes to the player
 * bus, although each grass variant's own ReturnBusInstance returns the master bus.
 */
using UnityEngine;
using System;

public class JumpLandGrass_Asset
{
    public JumpLandGrass_Asset() { }

    /// <summary>
    /// Group gain applied after the variant's own volume, for example 1 × 1 = 1 with both at their
    /// defaults.
    /// </summary>
    public static float volume = 1;

    public static WwiseClipInfo ReturnClip()
    {
        // Index falls in 0 to 3, because the integer Random.Range excludes 4, matching the four
        // grass variants.
        int index = UnityEngine.Random.Range(0,4);

        if (index == 0)
        {
            var clip = sfx_mc_fs_grass_jump_land_01_Asset.ReturnClip();
            clip.volume *= volume;
            return clip;
        }
        else if (index == 1)
        {
            var clip = sfx_mc_fs_grass_jump_land_02_Asset.ReturnClip();
            clip.volume *= volume;
            return clip;
        }
        else if (index == 2)
        {
            var clip = sfx_mc_fs_grass_jump_land_03_Asset.ReturnClip();
            clip.volume *= volume;
            return clip;
        }
        else if (index == 3)
        {
            var clip = sfx_mc_fs_grass_jump_land_04_Asset.ReturnClip();
            clip.volume *= volume;
            return clip;
        }
        else
        {
            var clip = sfx_mc_fs_grass_jump_land_01_Asset.ReturnClip();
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
        // Player bus for the group; the variant classes return the master bus from their own
        // method.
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
