/*
 * Chooses one of five wet cement run clips at random, scales its volume by this class's static
 * volume and gives it a random pitch. Each clip comes from its own asset class and is then
 * adjusted here. The remaining methods report fixed values: attenuation 500, fade-in 2, the
 * Player_Bus bus and an empty state group name.
 */
using System;
using UnityEngine;

public class JogWetCement_Asset
{
    /// <summary>
    /// Static, so setting it once changes the level of every wet cement jog clip returned from then
    /// on; for example, 0.8 times a clip volume of 1 gives 0.8.
    /// </summary>
    public static float volume = 1f;
    public static WwiseClipInfo ReturnClip()
    {
        // The upper bound 5 is exclusive for ints, giving five equally likely branches, one per
        // clip.
        int i = UnityEngine.Random.Range(0, 5);
        WwiseClipInfo clip;
        if (i == 0)
        {
            //WetCement
            clip = sfx_mc_fs_wetcement_run_01_Asset.ReturnClip();
            clip.volume *= volume;
            // Overrides whatever pitch the clip came with, using a value between about 0.896 and
            // 1.104.
            clip.pitch = UnityEngine.Random.Range(0.8958333f, 1.104167f);
            return clip;
        }
        else if (i == 1)
        {
            //WetCement
            clip = sfx_mc_fs_wetcement_run_02_Asset.ReturnClip();
            clip.volume *= volume;
            clip.pitch = UnityEngine.Random.Range(0.8958333f, 1.104167f);
            return clip;
        }
        else if (i == 2)
        {
            //WetCement
            clip = sfx_mc_fs_wetcement_run_03_Asset.ReturnClip();
            clip.volume *= volume;
            clip.pitch = UnityEngine.Random.Range(0.8958333f, 1.104167f);
            return clip;
        }
        else if (i == 3)
        {
            //WetCement
            clip = sfx_mc_fs_wetcement_run_04_Asset.ReturnClip();
            clip.volume *= volume;
            clip.pitch = UnityEngine.Random.Range(0.8958333f, 1.104167f);
            return clip;
        }
        else if (i == 4)
        {
            //WetCement
            clip = sfx_mc_fs_wetcement_run_05_Asset.ReturnClip();
            clip.volume *= volume;
            clip.pitch = UnityEngine.Random.Range(0.8958333f, 1.104167f);
            return clip;
        }
        else
        {
            clip = sfx_mc_fs_wetcement_run_01_Asset.ReturnClip();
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
