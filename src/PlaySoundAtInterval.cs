/*
 * Plays the attached AudioSource forever, after a random wait between min and max seconds each
 * time.
 */
using UnityEngine;
using System.Collections;

public class PlaySoundAtInterval : MonoBehaviour {
	public float min = 10f;
	public float max = 20f;
	IEnumerator Start () {
		while (true) {
			yield return new WaitForSeconds (Random.Range (min, max));
			if (audio) audio.Play();
		}
	}
}
