/*
 * One non-looping slug spit clip that Slug_Spit_Asset picks among. ReturnClip wraps its static
 * name, volume and loop flag in a new WwiseClipInfo.
 */
using UnityEngine;

public class Slug_Spit_01_Asset
{
    public static bool loop = false;

    public Slug_Spit_01_Asset() { }
    public static string clipName = "Slug_Spit_01";

    public static float volume = 1;

    public static WwiseClipInfo ReturnClip()
    {
        // The static fields are read on each call, so reassigning volume affects every later clip.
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
