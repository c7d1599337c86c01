/*
 * When a collider tagged PlayerController enters, passes switchName and inName to
 * AudioWrapper.SetState as group and state.
 */
using UnityEngine;

public class AudioAreaSwitchTrigger : MonoBehaviour {
public string switchName;
public string inName;

void OnTriggerEnter(Collider other)
   {
   if(other.tag=="PlayerController") //only switch for the Player
       {
       AudioWrapper.SetState(switchName,inName);
       }
   }
}
