/*
 * Exposes two float-taking delegates, one for volume adjustments and one for pitch adjustments.
 */
using UnityEngine;

public class AudioBus : MonoBehaviour
{
public Delegates.VoidFloatDelegate OnVolumeAdjustment;
public Delegates.VoidFloatDelegate OnPitchAdjustment;
}
