/*
 * When the computer conversation ends, sets the shared hasRead flag, restores time scale to 1 and
 * puts the player back in Idle.
 */
using UnityEngine;

public class AquariumSlugLog : LogPickup {

	public static bool hasRead;

	public override void ComputerConversationEnd ()
	{
		hasRead = true;
		Time.timeScale = 1f;
		Samus.instance.transferToNIS = false;
		Samus.state = Samus.State.Idle;
	}

}
