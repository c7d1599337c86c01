/*
 * Plays a one-time drop on BlasterHit, with doneIt blocking repeats: the sparks go quiet, the
 * animation plays, the ladder appears and the object registers for saving, then a second later it
 * cleans up. SaveManager_Load rebuilds the same end state directly.
 */
using UnityEngine;
using System.Collections;

public class SecurityLadderDrop : SavableObject {
	
	public GameObject dataPoint1;
	public ParticleSystem sparks;
	public Animation anim;
	
	public GameObject ladderObject;
	bool doneIt;
	bool shouldCollapseOnLoad;
	
	void Start () {
		if (shouldCollapseOnLoad) {
			anim.Play();
			Destroy(gameObject);
		}
	}
	
	void BlasterHit () {
		
		if (!doneIt) {
			doneIt = true;
			StartCoroutine(DoIt());
		}
		
	}
	
	IEnumerator DoIt () {
		
		AudioWrapper.PostEvent("E2_2_GroceryShootLight", gameObject);
		
		sparks.emissionRate = 0f;
		anim.Play();
		ladderObject.SetActive(true);
		SaveManager.AddGameObjectToSaveList(gameObject);
		
		yield return new WaitForSeconds(1f);
		
		Destroy(dataPoint1);
		Destroy(sparks.gameObject);
		Destroy(gameObject);
		
	}
	
	public override void SaveManager_Load () {
		
		Destroy(dataPoint1);
		sparks.emissionRate = 0f;
		Destroy(sparks.gameObject);
		ladderObject.SetActive(true);
		// Animation.Play needs an active object, so when the animated object is inactive at load,
		// the play and self-destroy are deferred to Start.
		if (!anim.gameObject.activeInHierarchy) {
			shouldCollapseOnLoad = true;
		}
		else { 
			anim.Play();
			Destroy(gameObject);
		}
		
	}
	
}
