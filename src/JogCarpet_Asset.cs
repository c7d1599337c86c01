/*
 * Picks one of five carpet run clips at random and returns it with this class's volume applied and
 * a varied pitch, so repeated steps don't sound identical. ReturnClip gets each clip from its
 * per-clip asset class and then adjusts the returned object. The other methods report fixed
 * settings for this sound: attenuation 500, fade-in 2, the Master_Audio_Bus_Bus bus and an empty
 * state group name.
 */
using System;
using UnityEngine;

public class JogCarpet_Asset
{
    /// <summary>
    /// Shared by every caller; each clip returned afterwards has its volume multiplied by this, so
    /// 0.5 turns a clip volume of 1 into 0.5.
    /// </summary>
    public static float volume = 1f;
    public static WwiseClipInfo ReturnClip()
    {
        // The int overload of Random.Range excludes its upper bound, so i is 0 to 4 and each value
        // picks one of the five clips with equal chance.
        int i = UnityEngine.Random.Range(0, 5);
        WwiseClipInfo clip;
        if (i == 0)
        {
            //Carpet
            clip = sfx_mc_fs_carpet_run_01_Asset.ReturnClip();
            clip.volume *= volume;
            // A fresh pitch is drawn on every call, from about 0.896 to 1.104, roughly ten percent
            // either side of 1.
            clip.pitch = UnityEngine.Random.Range(0.8958333f, 1.104167f);
            return clip;
        }
        else if (i == 1)
        {
            //Carpet
            clip = sfx_mc_fs_carpet_run_02_Asset.ReturnClip();
            clip.volume *= volume;
            clip.pitch = UnityEngine.Random.Range(0.8958333f, 1.104167f);
            return clip;
        }
        else if (i == 2)
        {
            //Carpet
            clip = sfx_mc_fs_carpet_run_03_Asset.ReturnClip();
            clip.volume *= volume;
            clip.pitch = UnityEngine.Random.Range(0.8958333f, 1.104167f);
            return clip;
        }
        else if (i == 3)
        {
            //Carpet
            clip = sfx_mc_fs_carpet_run_04_Asset.ReturnClip();
            clip.volume *= volume;
            clip.pitch = UnityEngine.Random.Range(0.8958333f, 1.104167f);
            return clip;
        }
        else if (i == 4)
        {
            //Carpet
            clip = sfx_mc_fs_carpet_run_05_Asset.ReturnClip();
            clip.volume *= volume;
            clip.pitch = UnityEngine.Random.Range(0.8958333f, 1.104167f);
            return clip;
        }
        else
        {
            clip = sfx_mc_fs_carpet_run_01_Asset.ReturnClip();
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
