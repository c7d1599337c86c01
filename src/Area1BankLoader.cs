/*
 * Loads five sound banks in Awake and, when Wwise is in use, destroys every AudioSource component
 * that FindObjectsOfType returns.
 */
using UnityEngine;

public class Area1BankLoader : MonoBehaviour {
	
	
	// Use this for initialization
	void Awake () {
		// Each call overwrites this out value, and the value is never read.
		uint gameObjectID;
		AudioWrapper.LoadBank("Area1.bnk", out gameObjectID);
		AudioWrapper.LoadBank("Player.bnk", out gameObjectID);
		AudioWrapper.LoadBank("ArmyRobot.bnk", out gameObjectID);
		AudioWrapper.LoadBank("UI.bnk", out gameObjectID);
		AudioWrapper.LoadBank("Generic.bnk", out gameObjectID);
		
		
		if(!AudioWrapper.notUsingWwise){
			AudioSource[] sources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
			foreach(AudioSource s in sources){
				Destroy(s);
			}
		}
	}
		
}
