/*
 * On interaction, destroys the listed objects and ends the camera cutscene, returning the player
 * to idle control before yielding once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LabEntrance : InteractiveObject
{
    public GameObject[] stuffToDestroy;

    public LabEntrance() {
    }

    public override IEnumerator Interact() {
        foreach (GameObject g in stuffToDestroy)
        {
            Destroy(g);

        }
        Samus.instance.CameraTriggerExited();
        Samus.instance.transferToNIS = false;
        Samus.state = Samus.State.Idle;

		// take away key card
		Inventory.Remove("LabKeyCard");
        yield return null;
    }
}
