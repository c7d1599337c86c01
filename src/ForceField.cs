/*
 * Forwards blaster hit data that reaches this object to the shared Samus instance's ForceFieldHit.
 */
using UnityEngine;

public class ForceField : MonoBehaviour {

	void BlasterHit (float[] data) {
		Samus.instance.ForceFieldHit(data);
	}
		
}
