/*
 * While the player is inside the trigger and not airborne, vertical input past 0.75 sets
 * isComplaining, which clears five seconds later.
 */
using UnityEngine;
using System.Collections;

public class LabLadderComplainer : MonoBehaviour {

	public bool isComplaining;

	void OnTriggerStay(Collider other){
		if(Mathf.Abs(Inputs.GetAxisVertical()) > 0.75f && Samus.state != Samus.State.Airborne && !isComplaining){
			isComplaining = true;
			StartCoroutine(Complain());
			}
		}
	
	IEnumerator Complain(){
		yield return new WaitForSeconds(5);
		isComplaining = false;
		}
	}
