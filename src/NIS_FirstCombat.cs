/*
 * Runs the first combat scene. PlaySequence stands the enemy up, turns the collider into a trigger
 * and starts the "Gun Shots" dialogue. DialogueEnd then runs a cover and shooting tutorial,
 * freezing time while it waits for input. When derp is nonzero it runs only a shorter cover prompt
 * instead.
 */
using UnityEngine;
using System.Collections;


public class NIS_FirstCombat : NIS {
	
	public EnemyBipedAI enemyScript;
	int derp = 0;
	public Collider col;
	
	void Awake () {
		// The collider stays solid until PlaySequence switches it to a trigger.
		col.isTrigger = false;
	}
	
	public override IEnumerator PlaySequence () {		
		enemyScript.anim.Play("CrouchWaverStandUp");
		
		// we need this collider trigger on now so the player "knows" they have to move towards it
		col.isTrigger = true;
		
		while (enemyScript.anim.IsPlaying("CrouchWaverStandUp")) yield return null;
		
		DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("Gun Shots"),this);
	}
	
	IEnumerator DialogueEnd () {
		enemyScript.state = EnemyBipedAI.EnemyBipedAIState.Idle;
		
		if (derp == 0) {
			yield return null;
			
			// now PlayerCover Tutorial
			// stop time
			Time.timeScale = 0f;
			
			Samus.instance.canCover = true;
			
			
			TutorialMessages.DisplayMessage(Strings.HoldToEnterCover,null,true);
			while (!Inputs.GetKey(Inputs.keyHide)) yield return null;
			// Time must run again here: the 0.2 s WaitForSeconds below counts scaled time and
			// would never finish at scale 0.
			Time.timeScale = 1f;
			Samus.instance.transferToNIS = false;
			Samus.state = Samus.State.Idle;
			
			while (Samus.state != Samus.State.CoverHiding) yield return null;
			yield return new WaitForSeconds(0.2f);
			
			// stop time, cancel tutorial
			Time.timeScale = 0f;
			TutorialMessages.Disable();
			
			// more tutorials
			Samus.state = Samus.State.NIS;
			FullScreenTutorials.instance.Show(Strings.UseCoverWisely,Strings.EnemiesAreStrong);
			FullScreenTutorials.instance.Show(Strings.AimingAndShooting,Strings.WhenReadyFire);
			
			while (!Inputs.GetKeyDown(Inputs.keyActivate)) yield return null;
			
			// The extra frame makes the second wait start on a fresh frame, not on the frame where
			// the first press was seen.
			yield return null;
			while (!Inputs.GetKeyDown(Inputs.keyActivate)) yield return null;
			Samus.instance.canJump = true;
			Time.timeScale = 1f;
			// Control returns in cover rather than Idle, because the player was hiding when this
			// tutorial began.
			Samus.state = Samus.State.CoverHiding;
		} else {
			Time.timeScale = 0f;
			
			// new instructions to enter cover
			TutorialMessages.DisplayMessage(Strings.HoldToEnterCover,null,true);
			while (!Inputs.GetKey(Inputs.keyHide)) yield return null;
			TutorialMessages.Disable();
			
			Samus.instance.transferToNIS = false;
			Samus.state = Samus.State.Idle;
			Time.timeScale = 1f;
			Samus.instance.canJump = true;
		}
	}
}
