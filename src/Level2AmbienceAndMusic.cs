/*
 * On Start, stores this object in static go and posts the E2 ambience, layer and music events on
 * it.
 */
using UnityEngine;

public class Level2AmbienceAndMusic : MonoBehaviour
{
public static GameObject go;

void Start ()
    {
    go = gameObject;
    AudioWrapper.PostEvent("E2_Ambience", gameObject);
    AudioWrapper.PostEvent("E2_Ambience_Layer", gameObject);
    AudioWrapper.PostEvent("E2_Music", gameObject);
    // States are set after the events are posted; E2_Ambience_Layer is stored nowhere and only
    // reaches listeners.
    AudioWrapper.SetState("E2_Ambience", "Opening");
    AudioWrapper.SetState("E2_Ambience_Layer", "Opening");
    }
}
