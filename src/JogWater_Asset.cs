/*
 * Returns one of five water run clips, chosen at random, with its volume scaled by this class's
 * volume and its pitch varied per call. The clip comes from the matching per-clip asset class and
 * is then adjusted here. The other methods report attenuation 500, fade-in 2 and no state group.
 * Unlike the carpet and wet moss variants, this class routes to Player_Bus.
 */
using System;
using UnityEngine;

public class JogWater_Asset
{
    /// <summary>
    /// Multiplies into every clip ReturnClip hands out. With the per-clip volume at 1, the result
    /// equals this value.
    /// </summary>
    public static float volume = 1f;
    public static WwiseClipInfo ReturnClip()
    {
        // Yields 0, 1, 2, 3 or 4, because the integer maximum is exclusive.
        int i = UnityEngine.Random.Range(0, 5);
        WwiseClipInfo clip;
        if (i == 0)
        {
            //Water
            clip = sfx_mc_fs_water_run_01_Asset.ReturnClip();
            clip.volume *= volume;
            // The range is centred near 1 with about 0.104 either way, so successive splashes
            // differ slightly in pitch.
            clip.pitch = UnityEngine.Random.Range(0.8958333f, 1.104167f);
            return clip;
        }
        else if (i == 1)
        {
            //Water
            clip = sfx_mc_fs_water_run_02_Asset.ReturnClip();
            clip.volume *= volume;
            clip.pitch = UnityEngine.Random.Range(0.8958333f, 1.104167f);
            return clip;
        }
        else if (i == 2)
        {
            //Water
            clip = sfx_mc_fs_water_run_03_Asset.ReturnClip();
            clip.volume *= volume;
            clip.pitch = UnityEngine.Random.Range(0.8958333f, 1.104167f);
            return clip;
        }
        else if (i == 3)
        {
            //Water
            clip = sfx_mc_fs_water_run_04_Asset.ReturnClip();
            clip.volume *= volume;
            clip.pitch = UnityEngine.Random.Range(0.8958333f, 1.104167f);
            return clip;
        }
        else if (i == 4)
        {
            //Water
            clip = sfx_mc_fs_water_run_05_Asset.ReturnClip();
            clip.volume *= volume;
            clip.pitch = UnityEngine.Random.Range(0.8958333f, 1.104167f);
            return clip;
        }
        else
        {
            clip = sfx_mc_fs_water_run_01_Asset.ReturnClip();
            clip.volume *= volume;
            return clip;
        }
    }
    public static float ReturnAttenuation()
    {
        return 500f;
    }
    public static AudioBus ReturnBusInstance()
    {
        return Player_Bus.instance;
    }
    public static float ReturnFadeInTime()
    {
        return 2f;
    }
    public static String ReturnStateGroupName()
    {
        return String.Empty;
    }

}
