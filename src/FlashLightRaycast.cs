/*
 * Casts a 10-unit ray each frame along the object's local up axis, against layer 12 only, and
 * tells hit objects through SendMessage when they gain or lose focus. The target field holds the
 * focused object, so each object gets one FlashLightFocus on entry and one FlashLightUnFocus on
 * leaving. Disabling the component sends FlashLightSwitchedOff instead.
 */
using UnityEngine;

public class FlashLightRaycast : MonoBehaviour {
	Ray ray;
	RaycastHit hit;
	GameObject target;


	// Update is called once per frame
	void Update () {
		//only have to flash at active objects
		int scannableLayerMask = 1 << 12;

		// The beam points along local up. The length 10 only affects the debug line, because
		// Raycast takes its own distance.
		Vector3 forward = transform.TransformDirection(Vector3.up) * 10;

		if (Physics.Raycast(transform.position, forward, out hit, 10, scannableLayerMask)) {
			if (target == null) {
				target = hit.transform.gameObject;
				target.SendMessage("FlashLightFocus");
			} else if (target != hit.transform.gameObject) {
				target.SendMessage("FlashLightUnFocus");
				target = hit.transform.gameObject;
				target.SendMessage("FlashLightFocus");
			}
		} else if (target != null && Time.timeScale > 0.1f) {
			target.SendMessage("FlashLightUnFocus");
			target = null;
		}

		Debug.DrawRay (transform.position, forward, Color.green);
	}
	
	void OnDisable () {
		if (target != null) {
			target.SendMessage("FlashLightSwitchedOff");
			target = null;
		}
	}
}
