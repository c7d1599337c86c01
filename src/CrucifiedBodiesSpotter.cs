/*
 * Sets UserData.hasSeenCrucifictions the first time the DataPoint reports a look, then clears its
 * look delegate.
 */
using UnityEngine;

public class CrucifiedBodiesSpotter : MonoBehaviour {

	void Start () 
	{
		GetComponent<DataPoint>().OnLookDelegate += HasSeenBodies;
	}
	
	void HasSeenBodies ()
	{
		Debug.Log("Seen that shit");
		GetComponent<DataPoint>().OnLookDelegate = null;
		UserData.hasSeenCrucifictions = true;
	}
}
