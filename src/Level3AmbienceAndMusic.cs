/*
 * On Start, stores this object in static go, posts the E3 ambience and music events, then sets
 * both to Opening.
 */
using UnityEngine;

public class Level3AmbienceAndMusic : MonoBehaviour {
public static GameObject go;

void Start()
    {
    go = gameObject;
    AudioWrapper.PostEvent("E3_Ambience", gameObject);
    AudioWrapper.PostEvent("E3_Music", gameObject);
    AudioWrapper.SetState("E3_Ambience","Opening");
    // Music goes through SetMusicState, so canSetMusic and combat can hold it back.
    AudioWrapper.SetMusicState("E3_Music","Opening");
    }
}
