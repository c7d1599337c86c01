/*
 * On Awake, unless notUsingWwise is set, destroys every active AudioSource component, leaving
 * their GameObjects in place.
 */
using UnityEngine;

public class RemoveNonWwiseAudio : MonoBehaviour {
	
	void Awake ()
    {
    if(!AudioWrapper.notUsingWwise)
        {
        AudioSource[] sources = FindObjectsOfType<AudioSource>();

        foreach (AudioSource source in sources)
            {
            Destroy(source);
            }
        }
    }
}
