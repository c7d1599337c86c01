using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Extend this class to create cinematics
/// </summary>

public abstract class NIS : SavableObject
{
    /// <summary>
    /// Stays enabled only between the trigger and Samus reaching NIS, so PlaySequence starts once
    /// per trigger.
    /// </summary>
    void Update()
    {
        // when Samus surrenders control
        if (Samus.state == Samus.State.NIS)
        {
            // stop checking for her, otherwise there could be many coroutines at once
            enabled = false;
            // play the cinematic
            StartCoroutine(PlaySequence());
        }
    }

    /// <summary>
    /// Enabling makes Update poll for the handover to NIS.
    /// </summary>
    void TriggerEntered()
    {
        // begin checking to see if Samus is in state NIS
        enabled = true;
        // demand control
        Samus.instance.transferToNIS = true;
    }

    /// <summary>
    /// Subclasses override this with the cinematic; the base waits one frame.
    /// </summary>
    public virtual IEnumerator PlaySequence()
    {
        yield return null;
    }
}
