/*
 * Unlocks a named Steam achievement when a Steamworks interface exists, storing stats only after
 * SetAchievement succeeds.
 */
using UnityEngine;

public class Achievements : MonoBehaviour {

	public static bool steamBuild = true;
	
	public static void GrantAchivement(string name){
		if(Steamworks.SteamInterface != null && Steamworks.SteamInterface.Stats.SetAchievement(name)){
			Debug.Log("successfuly set achievement: " + name);
			Steamworks.SteamInterface.Stats.StoreStats();
		}
	}
}
