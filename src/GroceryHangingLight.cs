using UnityEngine;
using System.Collections;

/// <summary>
/// Class that temporarly handles the state of a light bulb which falls from the celing (Grocery EBox puzzle)
/// </summary>
public class GroceryHangingLight : MonoBehaviour
{
    /// <summary>
    /// Attached object that is just the DP for the "looking at and walking up to calls"
    /// </summary>
    public GameObject dataPoint1;

    /// <summary>
    /// Handles the animation which plays when the player as the EBox puzzle.
    /// </summary>
    public Animation anim;

    public ElectricalBox box;
    /// <summary>
    /// Reference to the sparks atacched to this object
    /// </summary>
    public ParticleSystem sparks;

    bool doneIt;

    /// <summary>
    /// doneIt makes repeated shots harmless; only the first starts DoIt.
    /// </summary>
    void BlasterHit ()
    {
        if(!doneIt)
        {
            doneIt = true;
            StartCoroutine(DoIt());
        }
    }

    IEnumerator DoIt ()
    {
        AudioWrapper.PostEvent("E2_2_GroceryShootLight", gameObject);
        Destroy(collider);
        anim.Play();
        // Stops new sparks but keeps the existing ones alive until the object is destroyed 6 s
        // later.
        sparks.emissionRate = 0;
        anim.Play("Drop");
        box.ActivateNIS();
        Destroy(dataPoint1);
        yield return new WaitForSeconds(6);
        Destroy(sparks.gameObject);

        // Only the script is removed; the light object and its animation remain.
        Destroy(this);
    }
}
