/*
 * Plays the AudioSource's assigned clip, waits for it to end unless skip is set, then switches to
 * clip2 and loops it while the source is enabled.
 */
using UnityEngine;
using System.Collections;

public class MusicLevel1 : MonoBehaviour
{

    public AudioClip clip1;
    public AudioClip clip2;
    public bool skip = false;

    IEnumerator Start()
    {
        if (audio.enabled)
            audio.Play();
        if (!skip)
        {
            while (audio.isPlaying)
            {
                yield return null;
            }
        }
        if (audio.enabled)
        {
            audio.clip = clip2;
            audio.loop = true;
            audio.Play();
        }
    }


}
