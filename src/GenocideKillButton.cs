/*
 * Passes a use on to the linked object as a PlayerWantsToPressButton message.
 */
using UnityEngine;

public class GenocideKillButton : MonoBehaviour 
{
    public GameObject ObjectThatHandlesEvent;

    void Used()
    {
        ObjectThatHandlesEvent.SendMessage("PlayerWantsToPressButton");
    }
}
