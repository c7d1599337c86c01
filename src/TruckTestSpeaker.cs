/*
 * Civic speaker for the truck test, reachable through a static instance set in Awake. After the
 * button press it holds the player in NIS state and chooses a conversation as the civic base does,
 * building the Old Man conversation once. DialogueEnd acts on the choice flags. A test request
 * walks the player to walkToPoint and runs FixTruck. A refusal grants DoesntLearn if the cars test
 * was also refused, then plays the one-time talk-back or the kill tube animation.
 */
using System;
using UnityEngine;
using System.Collections;
using Delegates;

public class TruckTestSpeaker : CivicTestSpeaker {
	
	/// <summary>
	/// Assigned in Awake, so it holds the last speaker to wake.
	/// </summary>
	public static TruckTestSpeaker instance;
	
	bool wantsTest;
	
	
	public Transform walkToPoint;
	
	
	public AnimationClip fiddleWithTruck;
	
	public DataPoint oldMan;
	
	
	bool playerThoughtForHimself;
	bool playThoughtForHerselfDialogue;
	
	void Awake(){
		instance = this;
	}
	
	
	
	
	public override IEnumerator ArivedAtSpeaker(){
		Samus.instance.anim.Play("PushButton");
		AudioWrapper.PostEvent("Generic_PushButtonOnDelay", gameObject);
		
		while(Samus.instance.anim.IsPlaying("PushButton")){
			yield return null;
		}
		
		// Every DialogueEnd branch later returns to Idle, directly, through FixTruck or through a
		// conversation callback.
		Samus.state = Samus.State.NIS;
		
		
		if(UserData.level2MeritPoints >= 4 ){
			
			if(!MainframeTerminal.wiped && !UserData.hasHadCivicConversation){
				if(convo == null){
					convo = ConversationBuilder.BuildConversationWithName("Old Man");
				}
				DialogueSystem.main.Enable( convo, this);
			}
			else{
				DialogueSystem.main.Enable( ConversationBuilder.BuildConversationWithName("Return Civic"), this);
			}
		}
		else{
			DialogueSystem.main.Enable( ConversationBuilder.BuildConversationWithName("Finish Domestic First"), this, MonologueEnd);
			
		}
		
	}
	
	void PlayerWantsTest(){
		wantsTest = true;
	}
	
	void PlayerThoughtForHimself(){
		
		// Only the first refusal across speakers flags the talk-back conversation.
		if(!UserData.hasThoughtForHerself){
			UserData.hasThoughtForHerself = true;
			playThoughtForHerselfDialogue = true;
		}
		
		
		UserData.hasThoughtTruck = true;
		playerThoughtForHimself = true;
	}
	
	public override void DialogueEnd () {
		if(wantsTest){
			// wantsTest is cleared here so a later conversation end does not start the repair
			// again.
			StartCoroutine(Samus.instance.WalkToTargetAndCallBack( walkToPoint.position, 0.1f, false, this, "ArivedAtTruck" ));
			wantsTest = false;
		}
		else if(playerThoughtForHimself){
			
			if(UserData.hasThoughtCars){
				Achievements.GrantAchivement("DoesntLearn");
			}
			
			// Cleared before branching so this refusal is handled only once.
			playerThoughtForHimself = false;
			if(playThoughtForHerselfDialogue){
				StartCoroutine( PlayThoughtForYourselfDialogue() );
				
			}
			else{
				PlayKillTubeAnim();
				
				Samus.state = Samus.State.Idle;
				Samus.instance.transferToNIS = false;
			}
		}
		else{
			Samus.state = Samus.State.Idle;
			Samus.instance.transferToNIS = false;
		}
	}
	
	public override void SaveManager_Load(string arg){
		oldMan.type = DataPoint.Type.Use;
	}
	
	void ArivedAtTruck(){
		StartCoroutine(FixTruck());
	}
	
	IEnumerator FixTruck(){
		// The FixedTruck tag is saved at the start; on load, SaveManager_Load only makes the old
		// man usable.
		SaveManager.AddGameObjectToSaveList(this.gameObject, "FixedTruck");
		
		Samus.instance.anim.Play("TurnCW90");
		while(Samus.instance.anim.IsPlaying("TurnCW90")){
			yield return null;
		}
		
		AudioWrapper.PostEvent("E2_3_TruckFix", gameObject);
		
		
		Samus.instance.anim.AddClip(fiddleWithTruck, "fiddleWithTruck");
		Samus.instance.anim.Play("fiddleWithTruck");
		
		// Yaw is set directly: 0 during the repair and -90 once the reverse turn ends.
		Samus.instance.charTransform.eulerAngles = new Vector3(0,0,0);
		
		
		
		// The screen fades out over one second and stays dark for three seconds while the repair
		// clip plays, then fades back in.
		FadeInOut.instance.FadeOut(1);
		
		yield return new WaitForSeconds(3f);
		
		FadeInOut.instance.FadeIn (1f);
		
		yield return new WaitForSeconds(1);
		
		Samus.instance.anim.CrossFade("TurnCCW90");
		
		while(Samus.instance.anim.IsPlaying("TurnCCW90")){
			yield return null;
		}
		
		Samus.instance.charTransform.eulerAngles = new Vector3(0,-90,0);
		Samus.instance.anim.Play("Idle");
		
		Samus.state = Samus.State.Idle;
		
		Samus.instance.transferToNIS = false;
		
		Samus.instance.anim.RemoveClip("fiddleWithTruck");
		
		// Makes the old man a Use-type data point, the same state that SaveManager_Load sets.
		oldMan.type = DataPoint.Type.Use;
		
	}
	
	
	
	
	
	public override IEnumerator CheckForTaskComplete () {
		yield return null;
	}
	
	
	
	public override int PassedTest () {
		return 0;
	}
	
	/// <summary>
	/// Clears the flag so the talk-back plays once, then plays the kill tube and opens First Talk
	/// Back two seconds later; its callback returns control.
	/// </summary>
	public IEnumerator PlayThoughtForYourselfDialogue(){
		
		playThoughtForHerselfDialogue = false;
		PlayKillTubeAnim();
		yield return new WaitForSeconds(2);
		DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("First Talk Back"), this, CallBackFromThoughtForYourselfDialogue);
		
	}
	
	void CallBackFromThoughtForYourselfDialogue(){
		
		Samus.instance.transferToNIS = false;
		Samus.state = Samus.State.Idle;
	}
	
	
}
