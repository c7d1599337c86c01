/*
 * Switches the player camera into elevator-action mode with the four reference positions while the
 * player is inside this trigger, and back out on exit.
 */
using UnityEngine;

public class ElevatorActionCameraTrigger : MonoBehaviour {

    public Transform topPoint,bottomPoint,playerTopPoint,playerBottomPoint;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "PlayerController")
        {
            // The positions are read once per entry.
            PlayerCameraController.instance.ActivateElevatorAction(topPoint.position, bottomPoint.position,playerTopPoint.position,playerBottomPoint.position);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "PlayerController")
        {
            PlayerCameraController.instance.DisableElevatorAction();
        }
    }
}
