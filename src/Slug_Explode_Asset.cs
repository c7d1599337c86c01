/*
 * Picks one of four slug explosion clips at random and scales the clip's volume by this group's
 * static volume. The group's own settings differ from its variants' settings. It returns
 * attenuation 15 and the NPC bus, while each Slug_Explode variant returns 500 and the master bus
 * from its own methods.
 */
using UnityEngine;
using System;

public class Slug_Explode_Asset
{
    public Slug_Explode_Asset() { }

    /// <summary>
    /// Group gain multiplied into the variant's volume: a variant at 1 comes back at 0.5011872.
    /// </summary>
    public static float volume = 0.5011872f;

    public static WwiseClipInfo ReturnClip()
    {
        // The integer Random.Range excludes 4, so index is 0 to 3, one per explosion variant.
        int index = UnityEngine.Random.Range(0,4);

        if (index == 0)
        {
            var clip = Slug_Explode_01_Asset.ReturnClip();
            clip.volume *= volume;
            return clip;
        }
        else if (index == 1)
        {
            var clip = Slug_Explode_02_Asset.ReturnClip();
            clip.volume *= volume;
            return clip;
        }
        else if (index == 2)
        {
            var clip = Slug_Explode_03_Asset.ReturnClip();
            clip.volume *= volume;
            return clip;
        }
        else if (index == 3)
        {
            var clip = Slug_Explode_04_Asset.ReturnClip();
            clip.volume *= volume;
            return clip;
        }
        else
        {
            var clip = Slug_Explode_01_Asset.ReturnClip();
            clip.volume *= volume;
            return clip;
        }


    }

    public static float ReturnAttenuation()
    {
        // Returns 15 for the group, whereas each Slug_Explode variant class reports 500 from its
        // own ReturnAttenuation.
        return 15;
    }

    public static AudioBus ReturnBusInstance()
    {
        return NPC_Bus.instance;
    }
    public static float ReturnFadeInTime()
    {
        return 2f; 
    }

    public static string ReturnStateGroupName()
    {
        return string.Empty; 
    }
    
}
