/*
 * Enables stuffToEnable as the ride starts, then at its end resets the player to idle and destroys
 * stuffToDelete.
 */
using UnityEngine;

public class GraduationElevator4 : GraduationElevator
{
	public GameObject[] stuffToDelete;
	public GameObject[] stuffToEnable;
	
	public override void StartEvent()
	{
		foreach (GameObject go in stuffToEnable)
		{
			go.SetActive(true);
		}
	}

	public override void EndEvent()
	{
		Samus.instance.transferToNIS = false;
		Samus.state = Samus.State.Idle;
		
		foreach (GameObject go in stuffToDelete)
		{
			Destroy(go);
		}
	}
	
}
