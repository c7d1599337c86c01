/*
 * Kitchen speaker whose conversation depends on whether the vacuum test has passed, and which
 * opens the door to the grocery store the first time a dialogue ends after that. SecondStart
 * registers the gate delegate and, two frames later, builds the two conversations; ArivedAtSpeaker
 * picks between them using VacumTestSpeaker.hasVacumed. DialogueEnd opens the store once, saves
 * the "SeenIntro" tag, then idles or starts the three-second scan, whose result PassedTest reads
 * from whether the meat was placed. SaveManager_Load repeats the store opening for either saved
 * tag and marks the test done for "TaskComplete".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class KitchenTestSpeaker : DomesticTestSpeaker
{
	public GameObject beam;
	public GameObject fuseDP;
	public GameObject doorTrigger;
	public GameObject camTrigger;
	public Animation door;
	/// <summary>
	/// Keeps the store-opening block in DialogueEnd to a single run; HasTalkedGate also reads it.
	/// </summary>
	bool groceryStoreOpen = false;
	
	Conversation convo1;
	Conversation convo2;
	Conversation convo3;
	public bool seenIntro = false;
	public bool cheatGroceryStoreOpen = false;
	public GameObject enemySpawner;

    /// <summary>
    /// Given to the "Kitchen 1_1" conversation together with the condition dictionary.
    /// </summary>
    public Delegates.IntDelegate hasTalkedDel;

    public int HasTalkedGate()
    {
        Debug.Log("Gate ran! " + groceryStoreOpen);
        if (this.groceryStoreOpen)
        {
            return 1;
        }
        return 0;
    }
	
	public override void SecondStart()
	{
		hasTalkedDel += HasTalkedGate;

        // Opens the store at start the same way DialogueEnd does, but without saving or enabling
        // enemySpawner.
        if (this.cheatGroceryStoreOpen)
        {
            Debug.LogWarning("cheat grocery store open called from kitchen console");
            this.groceryStoreOpen = true;
            this.fuseDP.SetActive(true);
            this.door.Play();
            this.doorTrigger.SetActive(true);
            Destroy(this.camTrigger);
        }

		StartCoroutine(SecondStartCoroutine());
	}
	
	IEnumerator SecondStartCoroutine()
	{
		yield return null;
		yield return null;
		
		convo1 = ConversationBuilder.BuildConversationWithName("Kitchen Unavailable");
		// convo3 uses both the inherited condition dictionary and the gate delegate; convo1 uses
		// neither.
		convo3 = ConversationBuilder.BuildConversationWithName("Kitchen 1_1", conversationDelegates, hasTalkedDel);
	}
	
	public override IEnumerator ArivedAtSpeaker ()
	{
		Samus.instance.anim.Play("PushButton");
		AudioWrapper.PostEvent("Generic_PushButtonOnDelay", gameObject);
		
		while(Samus.instance.anim.IsPlaying("PushButton")){
			yield return null;
		}
		
		if (!MainframeTerminal.wiped && !UserData.hasHadCivicConversation)
        {
            // Example: before vacuuming the player gets "Kitchen Unavailable"; after it, "Kitchen
            // 1_1".
            if (!VacumTestSpeaker.hasVacumed) {
                DialogueSystem.main.Enable(convo1, this);
            }
            else
            {
                DialogueSystem.main.Enable(convo3, this);
            }
		}
		else
		{
            DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("Return Civic"), this);

		}
		
	}

	public override void TaskComplete ()
	{
		// Only the first completion is recorded, under the tag "TaskComplete", the same string
		// SaveManager_Load checks for.
		if (!testComplete)
		{
			testComplete = true;
			SaveManager.AddGameObjectToSaveList(gameObject, "TaskComplete");
		}
	}
	

	
	public override IEnumerator CheckForTaskComplete()
	{
		checkingTask = true;
		beam.SetActive(true);
		AudioWrapper.PostEvent("E2_ScannerActivate",beam);
		// The beam is shown for three seconds, then checkingTask is cleared so that the
		// DialogueEnd after the result conversation idles instead of scanning again.
		yield return new WaitForSeconds(3);
		beam.SetActive(false);
		checkingTask = false;
		AudioWrapper.PostEvent("E2_ScannerStop",beam);
		
		if (endConvo == null) {
			// Passes the passedTest delegate, which Start filled with this class's PassedTest.
			endConvo = ConversationBuilder.BuildConversationWithName(conversationEndName, passedTest);
		} 
		
		DialogueSystem.main.Enable(endConvo, this, TestOver);
	}

	public override void DialogueEnd()
	{
		// Example: vacuum done and store closed, so the store opens and enemySpawner starts; on
		// later dialogues groceryStoreOpen is true and the block is skipped.
		if (VacumTestSpeaker.hasVacumed && !groceryStoreOpen)
		{
			SaveManager.AddGameObjectToSaveList(gameObject, "SeenIntro");
			enemySpawner.SetActive(true);
			groceryStoreOpen = true;
			fuseDP.SetActive(true);
			door.Play();
            this.doorTrigger.SetActive(true);
            Destroy(this.camTrigger);
        }
		if (!checkingTask)
		{
			Samus.state = Samus.State.Idle;
		}
		else
		{
			StartCoroutine(CheckForTaskComplete());
		}
	}
	public override int PassedTest()
	{
		// Returns 2 once the meat is placed and 0 otherwise.
		if (TableMeatPlacement.meatPlaced)
		{
			return 2;
		}
		return 0;
	}

	public override void SaveManager_Load(string arg)
	{
		// The spawner is enabled for any load tag, not only the two checked below.
		if (enemySpawner) enemySpawner.SetActive(true);

		// Both tags restore the opened store, since a completed test implies the intro was already
		// seen.
		if (arg == "SeenIntro"||arg == "TaskComplete")
		{
			seenIntro = true;
			groceryStoreOpen = true;
			if (fuseDP) fuseDP.SetActive(true);
			if (door) door.Play();
			if (doorTrigger) doorTrigger.SetActive(true);
			if (camTrigger)	Destroy(camTrigger);
			
		}
		if (arg == "TaskComplete")
		{
			testComplete = true;
			pointsAwarded = true;
			// The same green emission colour TestOver applies on success.
			myRenderer.material.SetColor("_EMIColor", new Color(0,0.6f,0,1));
		}
	}
}
