/*
 * Sets the music group switchName to state inName when a collider tagged PlayerController enters.
 */
using UnityEngine;

public class MusicSwitchTrigger : MonoBehaviour {
public string switchName;
public string inName;
public bool switchOffCombat;

void OnTriggerEnter(Collider other)
   {
   if(other.tag=="PlayerController") //only switch music for the Player
       {
       // Leaving combat first lets the state apply immediately; while inCombat, SetMusicState
       // would only remember it.
       if(switchOffCombat)
           {
           AudioWrapper.SwitchOffCombat();
           }
       AudioWrapper.SetMusicState(switchName,inName);
       }
   }
}
