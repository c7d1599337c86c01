/*
 * Civic speaker for the party test. On arrival, 7 or more level 2 merit points opens the ready
 * conversation, 4 to 6 opens a missing-points monologue, and fewer opens the domestic-first
 * monologue. DialogueEnd opens the at-party conversation with a CanLie predicate. Its callback
 * ends through TestOver if PassedTheTest marked completion; otherwise it fails. The first failure
 * saves a Failed tag, activates save points and drops the skeleton, and later failures only play
 * the kill tube.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Delegates;

public class PartyTestSpeaker : CivicTestSpeaker {

	bool hasFailed;

	public GameObject[] stuffToEnable;
	
	public GameObject savePoint;
	public GameObject savePoint2;
	
	
	public BoolDelegate CanPlayerLie;
	
	/// <summary>
	/// Maps the CanLie condition name to CanPlayerLie for the At Party conversation.
	/// </summary>
	Dictionary<string, BoolDelegate> conversationDelegates = new Dictionary<string, BoolDelegate>();
	

	void OnSecondThought(){
		Achievements.GrantAchivement("OnSecondThought");
	}
	
	
	/// <summary>
	/// Each call adds _CanPlayerLie to the delegate and stores it under CanLie.
	/// </summary>
	public override void SecondStart(){
		CanPlayerLie += _CanPlayerLie;
		conversationDelegates["CanLie"] = CanPlayerLie;
	}
	
	bool _CanPlayerLie(){
		return UserData.canLie;
	}
	
	public override IEnumerator ArivedAtSpeaker(){
		Samus.instance.anim.Play("PushButton");
		AudioWrapper.PostEvent("Generic_PushButtonOnDelay", gameObject);
		
		
		checkingTask = false;
		
		while(Samus.instance.anim.IsPlaying("PushButton")){
			yield return null;
		}
		
		if(UserData.level2MeritPoints >= 7){
			
			DialogueSystem.main.Enable( ConversationBuilder.BuildConversationWithName("Party Ready"), this);
			
		}
		
		else if(UserData.level2MeritPoints >= 4){
			DialogueSystem.main.Enable( ConversationBuilder.BuildConversationWithName("Party Missing"), this, MonologueEnd);
		}
		
		else{
			
			DialogueSystem.main.Enable( ConversationBuilder.BuildConversationWithName("Finish Domestic First"), this, MonologueEnd);
			
		}
	}
	
	public void CallBackFromThreatLevelRemoved(){
		DialogueSystem.main.EnableWithNoAudio(ConversationBuilder.BuildConversationWithName("Party Ready"), this);
	}
	
	public override void DialogueEnd () {
		
		DialogueSystem.main.EnableWithNoAudio(ConversationBuilder.BuildConversationWithName("At Party", conversationDelegates), this, PartygoerConvoCallback);
	}
	
	public void PartygoerConvoCallback(){
		if(!testComplete ){
			
			if(!hasFailed){
				PartyFailedFirstTime();
			}
			else{
				PartyFailedSubsequentTimes();
			}
			
		}
		else{
			EndAllShit();
			
			
		}
	}
	
	void EndAllShit(){
		TestOver();
		
	}
	
	void PartyFailedSubsequentTimes(){
		PlayKillTubeAnim();
		Samus.instance.transferToNIS = false;
		Samus.state = Samus.State.Idle;
	}
	
	void PartyFailedFirstTime(){
		// The Failed tag lets SaveManager_Load rebuild the failed scene.
		SaveManager.AddGameObjectToSaveList(this.gameObject, "Failed");
		hasFailed = true;
		
		if(savePoint){
			savePoint.SetActive(true);
		}
		
		if(savePoint2){
			savePoint2.SetActive(true);
		}
		
		PartyFailedFirstTime_3();
	}
	
	void PartyFailedFirstTime_2(){
		StartCoroutine(PlayScreenEffectAndNextMonologue());
	}
	
	IEnumerator PlayScreenEffectAndNextMonologue(){
		GlitchScreenEffect.instance.PlayGlitchEvent();
		
		yield return new WaitForSeconds(1);
		
	}
	
	void PartyFailedFirstTime_3(){
		StartCoroutine(PlayCorpseFall());
	}
	
	/// <summary>
	/// stuffToEnable needs at least three entries, because the fall sound is posted on the third;
	/// null entries are skipped when enabling.
	/// </summary>
	IEnumerator PlayCorpseFall(){
		
		PlayKillTubeAnim();
		
		yield return new WaitForSeconds(0.2f);
		
		AudioWrapper.PostEvent("E2_3_PartySkeletonFall", stuffToEnable[2]);
		
		foreach(GameObject g in stuffToEnable){
			if(g){
				g.SetActive(true);
			}
		}
		
		
		Samus.instance.transferToNIS = false;
		Samus.state = Samus.State.Idle;
	}
	
	/// <summary>
	/// Marks completion and saves the Complete tag only once; PassedTest then returns 1.
	/// </summary>
	public override void TaskComplete () {
		
		if(!testComplete){
			testComplete = true;
		
			SaveManager.AddGameObjectToSaveList(this.gameObject, "Complete");
		}
		
	}
	
	public void PassedTheTest(){
		TaskComplete();	
		
	}
	
	public override IEnumerator CheckForTaskComplete () {
		
		yield return null;
	}
	
	public override int PassedTest () {
		if(testComplete){
			return 1;
		}
		else{
			return 0;
		}
	}
	
	/// <summary>
	/// Rebuilds the failed scene from either tag: it detaches and enables the speaker, shows the
	/// second save point and replays the corpse fall, which also returns control. With Complete, it
	/// also restores the finished look and sets merit points to 8.
	/// </summary>
	public override void SaveManager_Load(string arg){
		
		if(savePoint2){
			savePoint2.SetActive(true);
		}
		
		Debug.Log("Load called on party test speaker");
		
		transform.parent = null;
		
		gameObject.SetActive(true);
		
		PartyFailedFirstTime_3();
		
		if(arg == "Complete"){
		
			testComplete = true;
			pointsAwarded = true;
			myRenderer.material.SetColor("_EMIColor",  new Color(0,0.6f,0,1));
			
			UserData.level2MeritPoints = 8;
		}
		
		
	}
}
