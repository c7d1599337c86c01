/*
 * Sends one trigger to two outcomes: a player entering falls, and an entering enemy makes the boss
 * fall. Either way the plank and this component are destroyed, so the trigger acts once.
 */
using UnityEngine;

public class VirusBossDeathCollider : MonoBehaviour {
	public GameObject plank;
	public VirusBoss boss;

	void OnTriggerEnter(Collider other) {
		if(other.tag == "PlayerController"){
			Samus.instance.FallInCyberBossFight();
			Destroy(plank);
			Destroy(this);
		}else if(other.tag == "Enemy"){
			boss.FallToDeath();
			Destroy(plank);
			Destroy(this);
		}
	}
	
	void Update () {
	
	}
}
