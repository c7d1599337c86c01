/*
 * Picks one of three cave jump clips at random and scales its volume by this class's static
 * volume. It leaves the pitch as the clip came. The other methods report attenuation 500, fade-in
 * 2, the Player_Bus bus and no state group name.
 */
using System;

public class JumpCave_Asset
{
    public static float volume = 1f;
    public static WwiseClipInfo ReturnClip()
    {
        // Random.Range(0, 3) gives 0, 1 or 2, one value per clip, each equally likely.
        int i = UnityEngine.Random.Range(0, 3);
        WwiseClipInfo clip;
            if (i == 0)
        {
            clip = sfx_mc_fs_cave_jump_01_Asset.ReturnClip();
            // The per-clip volume is multiplied here, so 1 times 0.7 gives 0.7.
            clip.volume *= volume;
            return clip;
        }
        else if (i == 1)
        {
            clip = sfx_mc_fs_cave_jump_02_Asset.ReturnClip();
            clip.volume *= volume;
            return clip;
        }
        else if (i == 2)
        {
            clip = sfx_mc_fs_cave_jump_03_Asset.ReturnClip();
            clip.volume *= volume;
            return clip;
        }
        else
        {
            clip = sfx_mc_fs_cave_jump_01_Asset.ReturnClip();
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
