/*
 * Each time the object is enabled, waits one frame, then posts eventName on this object through
 * AudioWrapper.PostEvent.
 */
using UnityEngine;
using System.Collections;

public class PlayAudioEventOnWake : MonoBehaviour
{
public string eventName="NULLEVENT";

void OnEnable()
    {
    StartCoroutine(WaitAndPlay());
    }

IEnumerator WaitAndPlay()
    {
    yield return null;
    AudioWrapper.PostEvent(eventName, gameObject);
    }
}
