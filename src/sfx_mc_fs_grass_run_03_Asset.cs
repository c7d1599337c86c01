/*
 * Describes the single non-looping clip sfx_mc_fs_grass_run_03 with fixed settings: attenuation
 * 500, fade-in 2, the Master_Audio_Bus_Bus bus and no state group.
 */
using System;

public class sfx_mc_fs_grass_run_03_Asset
{
    public static String clipName = "sfx_mc_fs_grass_run_03";
    public static float volume = 1f;
    public static bool loop = false;
    public static WwiseClipInfo ReturnClip()
    {
        // Builds a new object on each call, so later scaling by callers stays on that copy.
        return new WwiseClipInfo(clipName, volume, 1f, loop, String.Empty);
    }
    public static String ReturnStateGroupName()
    {
        return String.Empty;
    }
    public static float ReturnFadeInTime()
    {
        return 2f;
    }
    public static float ReturnAttenuation()
    {
        return 500f;
    }

    public static AudioBus ReturnBusInstance()
    {
        return Master_Audio_Bus_Bus.instance;
    }
}
