/*
 * Picks one of four slug spit clips, 01 through 04, at random and scales the clip's volume by this
 * group's static volume. Like the explosion group, it returns attenuation 15 and the NPC bus for
 * the group. The spit variants shown return 500 and the master bus from their own methods.
 */
using UnityEngine;
using System;

public class Slug_Spit_Asset
{
    public Slug_Spit_Asset() { }

    /// <summary>
    /// Group gain; at 1 the returned clip keeps the variant's own volume unchanged.
    /// </summary>
    public static float volume = 1;

    public static WwiseClipInfo ReturnClip()
    {
        // Range(0,4) with ints gives 0 to 3, selecting variants 01 to 04.
        int index = UnityEngine.Random.Range(0,4);

        if (index == 0)
        {
            var clip = Slug_Spit_01_Asset.ReturnClip();
            clip.volume *= volume;
            return clip;
        }
        else if (index == 1)
        {
            var clip = Slug_Spit_02_Asset.ReturnClip();
            clip.volume *= volume;
            return clip;
        }
        else if (index == 2)
        {
            var clip = Slug_Spit_03_Asset.ReturnClip();
            clip.volume *= volume;
            return clip;
        }
        else if (index == 3)
        {
            var clip = Slug_Spit_04_Asset.ReturnClip();
            clip.volume *= volume;
            return clip;
        }
        else
        {
            var clip = Slug_Spit_01_Asset.ReturnClip();
            clip.volume *= volume;
            return clip;
        }


    }

    public static float ReturnAttenuation()
    {
        // The group value of 15, separate from the 500 that the variant classes report.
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
