/*
 * Extends the base speaker with conversation conditions: DomesticStart wraps three flags in
 * delegates and files them in conversationDelegates under string keys, and ArivedAtSpeaker passes
 * that dictionary to the conversation builder. The cross and menial flags are static, so every
 * instance and subclass shares them, and the methods that set them only ever turn them on. Once
 * the terminal is wiped or the civic conversation has happened, a freshly built return
 * conversation is shown instead of the stored one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DomesticTestSpeaker : TestSpeaker
{
	public Delegates.BoolDelegate HasSeenCross;
	public Delegates.BoolDelegate HasTalkedCross;
	public Delegates.BoolDelegate HasAboutComplainedMenial;
	public static bool hasTalkedAboutTheCross;
	public static bool hasComplainedAboutMenial;
	/// <summary>
	/// Filled by DomesticStart; subclasses pass this same dictionary to ConversationBuilder for
	/// their own conversations.
	/// </summary>
	public Dictionary<string, Delegates.BoolDelegate> conversationDelegates = new Dictionary<string, Delegates.BoolDelegate>();

	bool _HasSeenCross(){return UserData.hasSeenCrucifictions;}
	bool _HasTalkedCross(){return hasTalkedAboutTheCross;}
	bool _HasComplainedMenial(){return hasComplainedAboutMenial;}
	
	public override void DomesticStart()
	{
		HasSeenCross += _HasSeenCross;
		HasTalkedCross += _HasTalkedCross;
		HasAboutComplainedMenial += _HasComplainedMenial;
		// Indexer assignment replaces any earlier entry under the same key rather than throwing as
		// Add would.
		conversationDelegates["SeenCross"] = HasSeenCross;
		conversationDelegates["TalkedCross"] = HasTalkedCross;
		conversationDelegates["ComplainedMenial"] = HasAboutComplainedMenial;
	}

	void TalkedAboutTheCross()
	{
		hasTalkedAboutTheCross = true;
	}

	void HasComplainedMenial()
	{
		hasComplainedAboutMenial = true;
	}

	public override IEnumerator ArivedAtSpeaker ()
	{
		Samus.instance.anim.Play("PushButton");
		AudioWrapper.PostEvent("Generic_PushButtonOnDelay", gameObject);
		// Cleared before the conversation so that DialogueEnd idles the player unless the dialogue
		// sets it again.
		checkingTask = false;
		while(Samus.instance.anim.IsPlaying("PushButton")){
			yield return null;
		}
		
		// Built on the first visit only and reused afterwards.
		if (convo == null) {
			convo = ConversationBuilder.BuildConversationWithName(conversationName, conversationDelegates);
		} 
		yield return null;
		if (!MainframeTerminal.wiped && !UserData.hasHadCivicConversation)
		{
			DialogueSystem.main.Enable(convo, this);
		}
		else
		{
			// The return conversation is rebuilt on every visit instead of being stored.
			DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("Return Civic"), this);
		}
	}

	public override IEnumerator CheckForTaskComplete()
	{
		yield return null;
	}

	public override int PassedTest()
	{
		return 0;
	}
}
