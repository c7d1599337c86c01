using UnityEngine;

public class UnlockAllAbilities : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		UserData.canShoot = true;
		UserData.canCloak = true;
		// Throws if InGameHUD.instance has not been set before this Start runs.
		InGameHUD.instance.enabled = true;
	}

}
