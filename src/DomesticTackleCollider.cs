/*
 * Tracks whether a collider with the chosen tag is inside this trigger; the stalk variant watches
 * the Player tag instead of PlayerController.
 */
using UnityEngine;

public class DomesticTackleCollider : MonoBehaviour {

    public bool isColliding;
    public bool stalkCollider;

    private string tagName = "PlayerController";


    private void Start()
    {
        if(stalkCollider)
            tagName = "Player";
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == tagName)
        {
            isColliding = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == tagName)
        {
            isColliding = false;
        }
    }
}
