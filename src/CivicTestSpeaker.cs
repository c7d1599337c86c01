/*
 * Base for civic-test speakers: after the button-press animation ends, it chooses a conversation
 * by progress. With at least four level 2 merit points it plays the cached speaker conversation,
 * or the return conversation if the mainframe was wiped or the civic talk already happened. With
 * fewer, a monologue runs and MonologueEnd returns control.
 */
using UnityEngine;
using System.Collections;
using Delegates;

public class CivicTestSpeaker : TestSpeaker {
	
	public static bool threatLevelOff = false;
	public override IEnumerator CheckForTaskComplete () {
		yield return null;
		
	}
	
	public override int PassedTest () {
		return 0;
	}
	
	public override IEnumerator ArivedAtSpeaker(){
		Samus.instance.anim.Play("PushButton");
		
		AudioWrapper.PostEvent("Generic_PushButtonOnDelay", gameObject);
		
		
		checkingTask = false;
		
		while(Samus.instance.anim.IsPlaying("PushButton")){
			yield return null;
		}
		
		
		
		if(convo == null){
			convo = ConversationBuilder.BuildConversationWithName( conversationName );
		}
		
		if(UserData.level2MeritPoints >= 4 ){
		
		yield return null;
			if(!MainframeTerminal.wiped && !UserData.hasHadCivicConversation){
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
	
	public void MonologueEnd(){
			Samus.instance.transferToNIS = false;
			Samus.state = Samus.State.Idle;
	}
}
