/*
 * Plays the default animation after a random delay between zero and two seconds.
 */
using UnityEngine;
using System.Collections;

public class AnimationPlayAfterTime : MonoBehaviour {

	// Use this for initialization
	IEnumerator Start () {
		yield return new WaitForSeconds(Random.Range(0, 2f));
		
		animation.Play();
	}
	

}
