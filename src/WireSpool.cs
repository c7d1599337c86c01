/*
 * The ground under the spool shakes on player contact until shouldCollapse is set, as
 * WireSpoolCollapseTrigger does. The next contact then runs Activate, which drops the spool, swaps
 * the object sets, saves, and removes its own collider and component. SaveManager_Load jumps
 * straight to the collapsed state.
 */
using UnityEngine;
using System.Collections;

public class WireSpool : SavableObject {
	
	public GameObject dp;
	public GameObject groundCollider;
	
	public bool shouldCollapse;
	public bool cheat;
	
	public GameObject crashParticles;
	public GameObject crashLandParticle;
	
	bool hasCollapsed;
	
	bool colliding;
	
	int checkNum = 1;
	
	public GameObject fallColliders;
	
	public GameObject[] stuffToEnableAfterCollapse;
	public GameObject[] stuffToDisableAfterCollapse;
	
	void Start () {
		if (cheat) {
			Debug.LogWarning("cheat called from wirespool");
			StartCoroutine(Activate());
		}
	}
	
	void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "PlayerController" && !hasCollapsed) {
			if (shouldCollapse) {
				hasCollapsed = true;
				Destroy(groundCollider);
				foreach (GameObject go in stuffToEnableAfterCollapse) {
					go.SetActive(true);
				}
				StartCoroutine(Activate());
			} else if (!colliding) {
				// checkNum starts at 1, so the loose-ground message shows on the first contact and
				// then every sixth one: contacts 1, 7, 13 and so on. colliding makes each stay
				// count once until OnTriggerExit.
				checkNum--;
				if (checkNum == 0) {
					checkNum = 6;
					OnScreenMessages.ShowText(Strings.wireSpoolGroundLoose1);
				}
				colliding = true;
				animation.Play("Shake");
			}
		}
	}
	
	void OnTriggerExit (Collider other) {
		if (other.gameObject.tag == "PlayerController" && colliding) {
			colliding = false;
		}
	}
	
	IEnumerator Activate () {
		SaveManager.AddGameObjectToSaveList(gameObject);
		dp.SetActive(true);
		AudioWrapper.PostEvent("E2_3_WireSpoolCollapse", gameObject);
		animation.Play("Fall");
		crashParticles.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		crashLandParticle.SetActive(true);
		yield return new WaitForSeconds(1f);
		Destroy(fallColliders);
		foreach (GameObject go in stuffToDisableAfterCollapse) {
			go.SetActive(false);
		}
		yield return new WaitForSeconds(0.5f);
		SaveManager.Save();
		// Removing the collider and this component ends all further trigger handling.
		Destroy(collider);
		Destroy(this);
	}
	
	public override void SaveManager_Load () {
		hasCollapsed = true;
		dp.SetActive(true);
		animation.Play("Fall");
		// A normalizedTime of 1 puts Fall on its last frame without playing it through.
		animation["Fall"].normalizedTime = 1f;
		foreach (GameObject go in stuffToEnableAfterCollapse) {
			go.SetActive(true);
		}
		foreach (GameObject go in stuffToDisableAfterCollapse) {
			go.SetActive(false);
		}
		Destroy(fallColliders);
		Destroy(collider);
		Destroy(groundCollider);
		Destroy(this);
	}
	
}
