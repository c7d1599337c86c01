/*
 * Waits one frame after Start, then sets the E3_Ambience state to Opening and posts the
 * E3_Ambience event on this object.
 */
using UnityEngine;
using System.Collections;

public class Area3Ambience : MonoBehaviour {

	IEnumerator Start ()
    {
        yield return null;
        AudioWrapper.SetState("E3_Ambience","Opening");
        AudioWrapper.PostEvent("E3_Ambience", gameObject);
    }
}
