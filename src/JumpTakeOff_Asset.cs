/*
 * Picks a jump take-off clip from the current surface string in AudioWrapper.Surface. It hands off
 * to a per-surface jump asset class, tags the clip with that surface as its initialStateName and
 * scales its volume by this class's volume. For the cave and metal classes shown, the clip is
 * scaled twice, so the final level is the clip volume times the surface class volume times this
 * one. Attenuation here is 75, against 500 for the jog and per-clip classes; fade-in is 2 and the
 * bus is Master_Audio_Bus_Bus.
 */
using System;
using UnityEngine;

public class JumpTakeOff_Asset
{
    public static float volume = 1f;
    public static WwiseClipInfo ReturnClip()
    {
        WwiseClipInfo clip;
        // Matching is exact and case-sensitive. A null or unlisted surface goes to default.
        switch (AudioWrapper.Surface)
        {
            case ("CementWet"):
                clip = JumpWetCement_Asset.ReturnClip();
                clip.initialStateName = "CementWet";
                clip.volume *= volume;
                return clip;
            case ("Grass"):
                clip = JumpGrass_Asset.ReturnClip();
                clip.initialStateName = "Grass";
                clip.volume *= volume;
                return clip;
            case ("Metal"):
                clip = JumpMetal_Hollow_Asset.ReturnClip();
                clip.initialStateName = "Metal";
                clip.volume *= volume;
                return clip;
            case ("Carpet"):
                clip = JumpCarpet_Asset.ReturnClip();
                clip.initialStateName = "Carpet";
                clip.volume *= volume;
                return clip;
            case ("Cement"):
                clip = JumpCement_Asset.ReturnClip();
                clip.initialStateName = "Cement";
                clip.volume *= volume;
                return clip;
            case ("Water"):
                clip = JumpWater_Asset.ReturnClip();
                clip.initialStateName = "Water";
                clip.volume *= volume;
                return clip;
            // The Dirt surface reuses the cave jump clips and is tagged Dirt, not Cave.
            case ("Dirt"):
                clip = JumpCave_Asset.ReturnClip();
                clip.initialStateName = "Dirt";
                clip.volume *= volume;
                return clip;
            case ("WetMoss"):
                clip = JumpWetMoss_Asset.ReturnClip();
                clip.initialStateName = "WetMoss";
                clip.volume *= volume;
                return clip;

            // Any other surface gets a wet cement jump clip whose clipName is replaced with
            // "NULL"; no initialStateName is set.
            default:
                clip = JumpWetCement_Asset.ReturnClip();
                clip.clipName = "NULL";
                clip.volume *= volume;
                return clip;
        }
    }
    public static float ReturnAttenuation()
    {
        return 75f;
    }
    public static AudioBus ReturnBusInstance()
    {
        return Master_Audio_Bus_Bus.instance;
    }
    public static String ReturnStateGroupName()
    {
        return String.Empty;
    }
    public static float ReturnFadeInTime()
    {
        return 2f;
    }
}
