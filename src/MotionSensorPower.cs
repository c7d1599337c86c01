/*
 * Uses the power cell to power the motion sensor. After a crouch and two half-second waits it
 * enables the gun and starts the "Gun Online" conversation with DialogueEnd as its callback. It
 * also rewrites three DataPoint texts.
 */
using UnityEngine;
using System.Collections;

public class MotionSensorPower : InteractiveObject {

	public MotionSensor motionSensor;
	public DataPoint thisDP;
	public DataPoint gunDP;
	public DataPoint scanerDP;
	public override IEnumerator Interact ()
	{
		Inventory.Remove( "PowerCell" );


		Samus.instance.anim.CrossFade("CrouchIdle");

		yield return new WaitForSeconds(0.5f);
		AudioWrapper.PostEvent("Area1_PlugInPowerCell" , this.gameObject );
		yield return new WaitForSeconds(0.5f);
		motionSensor.gunEnabled = true;


		// Interact does not wait for the conversation; DialogueEnd is passed in to reset the
		// player state afterwards.
		DialogueSystem.main.Enable( ConversationBuilder.BuildConversationWithName( "Gun Online" ) , this , DialogueEnd);


		thisDP.ChangeText( Strings.systemIsNowPowered );
		gunDP.ChangeText( Strings.gunWithShootMeNow );
		scanerDP.ChangeText( Strings.motionSensorLiveGun );
	}
	void DialogueEnd(){
		Samus.state = Samus.State.Idle;
		Samus.instance.transferToNIS = false;
	}
	void EnableCamo ()
	{
		OnScreenMessages.ShowText(Strings.cloakingSystemBackOnline);
		TutorialMessages.DisplayMessage(Strings.HoldToCloak, null, false);
	}
}
