/*
 * Describes the single non-looping clip sfx_mc_fs_carpet_run_04 with fixed settings: attenuation
 * 500, fade-in 2, the Master_Audio_Bus_Bus bus and no state group.
 */
using System;

public class sfx_mc_fs_carpet_run_04_Asset
{
    public static String clipName = "sfx_mc_fs_carpet_run_04";
    /// <summary>
    /// Read on each ReturnClip call, so a change affects clips made later, not ones already
    /// returned.
    /// </summary>
    public static float volume = 1f;
    public static bool loop = false;
    public static WwiseClipInfo ReturnClip()
    {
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
