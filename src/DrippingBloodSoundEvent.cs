/*
 * Plays a drip sound on each particle hit, using the glass variant whenever glassJar is active.
 */
using UnityEngine;

public class DrippingBloodSoundEvent : MonoBehaviour {
	
	public GameObject glassJar;
	
	private void OnParticleCollision (GameObject other) 
	{
		if(!glassJar.activeInHierarchy)
			AudioWrapper.PostEvent("E2_2_SlugBloodDrip", gameObject);
		else
			AudioWrapper.PostEvent("E2_2_SlugBloodDripGlass", gameObject);
	}
}
