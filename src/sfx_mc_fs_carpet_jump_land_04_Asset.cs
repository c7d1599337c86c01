/*
 * One non-looping carpet landing clip that JumpLandCarpet_Asset picks among. ReturnClip wraps its
 * static name, volume and loop flag in a new WwiseClipInfo.
 */
using UnityEngine;

public class sfx_mc_fs_carpet_jump_land_04_Asset
{
    public static bool loop = false;

    public sfx_mc_fs_carpet_jump_land_04_Asset() { }
    public static string clipName = "sfx_mc_fs_carpet_jump_land_04";

    public static float volume = 1;

    public static WwiseClipInfo ReturnClip()
    {
        // The static fields are read on each call, so reassigning volume here rescales this clip
        // before the group gain applies.
        return new WwiseClipInfo(clipName,volume,1, loop, string.Empty); 
    }

    public static string ReturnStateGroupName()
    {
        return string.Empty;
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
