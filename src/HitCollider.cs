/*
 * Sends blaster hit data from this hitbox to parentScript as a head or body message, chosen by
 * hitBoxType.
 */
using UnityEngine;

public class HitCollider : MonoBehaviour {
	
	public enum HitBoxType {
		head,
		body,
		legs
	}
	
	public MonoBehaviour parentScript;
	public HitBoxType hitBoxType = HitBoxType.head;
	
	void BlasterHit (float[] data) {
		if (hitBoxType == HitBoxType.head) {
			// RequireReceiver logs an error if parentScript lacks the method. Legs hitboxes send
			// nothing.
			parentScript.SendMessage("BlasterHitHead", data, SendMessageOptions.RequireReceiver);
		} else if (hitBoxType == HitBoxType.body) {
			parentScript.SendMessage("BlasterHitBody", data, SendMessageOptions.RequireReceiver);
		}
	}

}
