/*
 * Reports a car hit to testSpeaker whenever a PuzzlePiece-tagged collider enters this trigger.
 */
using UnityEngine;

public class OldLadyCollision : MonoBehaviour {

	public CarsTestSpeaker testSpeaker;
	
	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "PuzzlePiece"){
			testSpeaker.OldLadyHitCar();
		}
	}
}
