/*
 * Sets the camera controller's closeUp flag on trigger entry; nothing here ever sets it back.
 */
using UnityEngine;

public class SetCameraToCloseUpOnTrigger : MonoBehaviour {

	void TriggerEntered () {
		PlayerCameraController.instance.closeUp = true;
	}
}
