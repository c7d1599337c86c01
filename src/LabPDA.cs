/*
 * Reading this log saves it under "ReadScavLog" and enables the superconductor pour point if one
 * exists; loading with that tag marks it viewed and enables the point again.
 */
using UnityEngine;
using System.Collections;

public class LabPDA : LogPickup {

	public bool cheat;

	void Awake(){
		if(cheat){
			Debug.LogWarning("Cheat called from Lab PDA Pickup in observation room");
			StartCoroutine(CheatCoroutine());
			}
			
		}

	/// <summary>
	/// new hides the base ReadLog, so calls made through a LogPickup reference run the base method
	/// instead.
	/// </summary>
	new void ReadLog(){
		SaveManager.AddGameObjectToSaveList(gameObject, "ReadScavLog");
		if(PourSuperConductorPoint.instance){
			PourSuperConductorPoint.instance.SetEnable();
			}
		}
	
	IEnumerator CheatCoroutine(){
		yield return new WaitForSeconds(0.5f);
		ReadLog();
		}

	public override void SaveManager_Load(string arg){
		if(arg == "ReadScavLog"){
			Inventory.viewedLogs.Add(this);
			if(PourSuperConductorPoint.instance){
				PourSuperConductorPoint.instance.SetEnable();
				}
			}
		}
	}
