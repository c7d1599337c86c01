/*
 * Starts the linked wave animator's splashing when an object tagged PlayerController enters this
 * trigger, and stops it when that object leaves.
 */
using UnityEngine;

public class WaterSurfaceCollider : MonoBehaviour {
    public WaveAnimator waveAnimator;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "PlayerController")
        {
            waveAnimator.StartSplashing();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "PlayerController")
        {
            waveAnimator.StopSplashing();
        }
    }
}
