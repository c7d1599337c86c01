/*
 * Interaction waits one frame, then only logs a debug message.
 */
using UnityEngine;
using System.Collections;

public class DoorSwitch : InteractiveObject {

	public override IEnumerator Interact()
    {
        yield return null;
        Debug.Log("attempt to use called on door switch");
    }

}
