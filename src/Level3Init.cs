/*
 * On scene start, unlocks shooting, WiFi and cloak, marks the status intros seen, and turns the
 * HUD back on.
 */
using UnityEngine;

public class Level3Init : MonoBehaviour {
	
	
	private void Start() {
		UserData.hasSeenStatusIntro = true;
		UserData.hasSeenStatusTutorial = true;
		UserData.canShoot = true;
		UserData.canWiFi = true;
		UserData.canCloak = true;
		InGameHUD.instance.init = false;
		InGameHUD.instance.barChargeModifier = 1f;
		InGameHUD.instance.enabled = true;
		UserData.rule3Broken = true;
	}
}
