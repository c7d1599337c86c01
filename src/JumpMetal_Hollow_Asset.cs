/*
 * Chooses one of three hollow metal jump clips at random and multiplies its volume by this class's
 * volume, leaving the pitch untouched. The other methods report fixed settings: attenuation 500,
 * fade-in 2, the Player_Bus bus and an empty state group name.
 */
using System;

public class JumpMetal_Hollow_Asset
{
    /// <summary>
    /// Static and shared; it scales every clip returned after it is changed.
    /// </summary>
    public static float volume = 1f;
    public static WwiseClipInfo ReturnClip()
    {
        // The integer maximum is exclusive, so i is 0, 1 or 2.
        int i = UnityEngine.Random.Range(0, 3);
        WwiseClipInfo clip;
        if (i == 0)
        {
            clip = sfx_mc_fs_metal_hollow_jump_01_Asset.ReturnClip();
            clip.volume *= volume;
            return clip;
        }
        else if (i == 1)
        {
            clip = sfx_mc_fs_metal_hollow_jump_02_Asset.ReturnClip();
            clip.volume *= volume;
            return clip;
        }
        else if (i == 2)
        {
            clip = sfx_mc_fs_metal_hollow_jump_03_Asset.ReturnClip();
            clip.volume *= volume;
            return clip;
        }
        else
        {
            clip = sfx_mc_fs_metal_hollow_jump_01_Asset.ReturnClip();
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
