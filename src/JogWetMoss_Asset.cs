/*
 * Returns a randomly chosen wet moss run clip out of five, with its volume multiplied by this
 * class's volume and its pitch picked per call. Clips come from the per-clip asset classes and are
 * then adjusted here. The other methods report attenuation 500, fade-in 2, the
 * Master_Audio_Bus_Bus bus and no state group name.
 */
using System;
using UnityEngine;

public class JogWetMoss_Asset
{
    /// <summary>
    /// Applied as a multiplier to every clip ReturnClip returns, so 0 silences them and 1 leaves
    /// the clip's own volume unchanged.
    /// </summary>
    public static float volume = 1f;
    public static WwiseClipInfo ReturnClip()
    {
        // Integer Random.Range stops short of 5, so i is one of 0 to 4.
        int i = UnityEngine.Random.Range(0, 5);
        WwiseClipInfo clip;
        if (i == 0)
        {
            clip = sfx_mc_fs_wetmoss_run_01_Asset.ReturnClip();
            clip.volume *= volume;
            // Pitch varies between about 0.896 and 1.104 on each call.
            clip.pitch = UnityEngine.Random.Range(0.8958333f, 1.104167f);
            return clip;
        }
        else if (i == 1)
        {
            clip = sfx_mc_fs_wetmoss_run_02_Asset.ReturnClip();
            clip.volume *= volume;
            clip.pitch = UnityEngine.Random.Range(0.8958333f, 1.104167f);
            return clip;
        }
        else if (i == 2)
        {
            clip = sfx_mc_fs_wetmoss_run_03_Asset.ReturnClip();
            clip.volume *= volume;
            clip.pitch = UnityEngine.Random.Range(0.8958333f, 1.104167f);
            return clip;
        }
        else if (i == 3)
        {
            clip = sfx_mc_fs_wetmoss_run_04_Asset.ReturnClip();
            clip.volume *= volume;
            clip.pitch = UnityEngine.Random.Range(0.8958333f, 1.104167f);
            return clip;
        }
        else if (i == 4)
        {
            clip = sfx_mc_fs_wetmoss_run_05_Asset.ReturnClip();
            clip.volume *= volume;
            clip.pitch = UnityEngine.Random.Range(0.8958333f, 1.104167f);
            return clip;
        }
        else
        {
            clip = sfx_mc_fs_wetmoss_run_01_Asset.ReturnClip();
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
        return Master_Audio_Bus_Bus.instance;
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
