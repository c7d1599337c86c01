/*
 * After the ride, opens the civic area dialogue once if the power-up is on; otherwise it hands
 * control straight back.
 */
using UnityEngine;

public class Elevator_ToCivic : Elevator {
	
	public override void EndEvent() {
		if (!UserData.hasSeenCivicPowerup && CivicPowerUp.powered) {
			UserData.hasSeenCivicPowerup = true;
			DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("Civic Area"), this);
			
		} else {
			DialogueEnd();
		}
	}
	
	private void DialogueEnd() {
		Samus.state = Samus.State.Idle;
		Samus.instance.transferToNIS = false;
	}
	
}
