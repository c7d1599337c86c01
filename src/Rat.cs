using UnityEngine;
using System.Collections;

/// <summary>
/// The rat with the weapon stuck on it. It waits by its nest until food is put out there
/// (RatsNest sets hasFood), then crawls to the food and eats until BlasterPickup kills it.
/// </summary>
public class Rat : MonoBehaviour {

	public bool hasFood;
	public Animation anim;
	public Transform foodPoint;
	public float speed = 1f;

	bool eating;

	void Update () {
		if (hasFood && !eating) {
			transform.position = Vector3.MoveTowards(transform.position, foodPoint.position, Time.deltaTime * speed);
			// MoveTowards lands exactly on the target, so the equality test ends the crawl.
			if (transform.position == foodPoint.position) {
				eating = true;
				anim.CrossFade("Eat");
				AudioWrapper.PostEvent("Area1_RatBeginEating", gameObject);
			}
		}
	}

	/// <summary>
	/// Plays the death; BlasterPickup hides the rat and spawns the blood 1.8 seconds later. The
	/// explode event also stops the eating sound.
	/// </summary>
	public void Die () {
		enabled = false;
		anim.Play("Die");
		AudioWrapper.PostEvent("Area1_RatExplode", gameObject);
	}
}
