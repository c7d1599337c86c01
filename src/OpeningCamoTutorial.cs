/*
 * On trigger entry, puts the enemy into its camo-tutorial idle with camera control, stops the
 * intro music and shows two tutorial messages. Time then runs at 0.03 speed until the hide key is
 * pressed. After that it restores normal time, enables jumping, returns control and sets the
 * opening music state.
 */
using UnityEngine;
using System.Collections;
using Delegates;

public class OpeningCamoTutorial : MonoBehaviour{
	
	public EnemyBipedAI enemy;
	public GameObject introElevatorMusicPlayer;

	IEnumerator TriggerEntered(){
		
		enemy.Init_IdleCamoTutorial();
		
		enemy.shouldControlCamera = true;
		
		Samus.instance.transferToNIS = true;

		introElevatorMusicPlayer.SendMessage("audioArea2_StartMusic_Asset_Stop", SendMessageOptions.DontRequireReceiver);
		
		TutorialMessages.DisplayMessage( Strings.UseCamoCombat1 );
		TutorialMessages.DisplayMessage( Strings.UseCamoCombat2 );
		
		
		AudioWrapper.PostEvent("E2_1_SlowDownTime", Samus.instance.gameObject);
		Time.timeScale = 0.03f;
		
		while(!Inputs.GetKeyDown(Inputs.keyHide)){
			yield return null;
		}

		Time.timeScale = 1;
		AudioWrapper.PostEvent("E2_1_ResumeTime", Samus.instance.gameObject);

		Samus.instance.canJump = true;
		
		Samus.instance.transferToNIS = false;
		
		Samus.state = Samus.State.Idle;
		
		TutorialMessages.Disable();
		
		AudioWrapper.SetMusicState("E2_Music", "Opening");
	}
}
