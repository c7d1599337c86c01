/*
 * Baby test: a conversation can set wantsTest, and when that dialogue ends BabyTest raises the
 * crying baby for up to twenty seconds. During that time the vacuum speaker reads wantsTest and
 * testComplete, and on a failed scan it may set babyDead and later call BabyKilled. BabyKilled
 * shows the end conversation, and its callback completes the test, awarding and saving the merit
 * point only once. Once the test is complete, arriving at the speaker shows a message instead of a
 * conversation.
 */
using UnityEngine;
using System.Collections;

public class NurseryTestSpeaker : DomesticTestSpeaker
{
	public Animation baby;
	public bool wantsTest = false;
	public bool babyDead = false;
	public bool seenIntro = false;
	
	public override void SecondStart()
	{
		StartCoroutine(StartCoroutine());
	}
	
	IEnumerator StartCoroutine()
	{
		yield return null;
		
		yield return null;
	}
	
	public override IEnumerator ArivedAtSpeaker ()
	{
		Samus.instance.anim.Play("PushButton");
		AudioWrapper.PostEvent("Generic_PushButtonOnDelay", gameObject);
		
		while(Samus.instance.anim.IsPlaying("PushButton")){
			yield return null;
		}
		
		// Cleared on every arrival so that only a choice made in this conversation can start the
		// test.
		wantsTest = false;
		
		if(!testComplete){
		
			if (convo == null) {
				convo = ConversationBuilder.BuildConversationWithName(conversationName, conversationDelegates);
			} 
			
			DialogueSystem.main.Enable(convo, this);
		} else {
			OnScreenMessages.ShowText(Strings.lvl2DomesticNurseryBroken);
			// With no conversation opened, the player is put back to idle directly.
			Samus.state = Samus.State.Idle;
			Samus.instance.transferToNIS  = false;
		}
		
	}
	
	void MonologueReturn()
	{
	}


	public override void DialogueEnd()
	{
		if (wantsTest)
		{
			// The test runs as a coroutine while the player is set to idle straight away.
			StartCoroutine(BabyTest());
		}
		Samus.state = Samus.State.Idle;
	}

	void BeginBabyTest()
	{
		wantsTest = true;
	}
	
	IEnumerator BabyTest()
	{
		baby.Play("raise");
		AudioWrapper.PostEvent("E2_2_BabyCries", gameObject);
		if(AudioWrapper.notUsingWwise){audio.Play();}
		float t = 0;
		// Stops after 20 seconds of frame time or as soon as wantsTest is cleared; at 60 fps that
		// is about 1200 frames.
		while (t<20)
		{
			t+=Time.deltaTime;
			if (!wantsTest)
			{
				break;
			}
			yield return null;
		}
		
		// A killed baby is left as it is; otherwise the crying stops and the baby is lowered.
		if (!babyDead)
		{
			AudioWrapper.PostEvent("E2_2_BabyStop", gameObject);
			if(AudioWrapper.notUsingWwise){audio.Stop();}
			baby.Play("lower");
		}
		
		// Cleared on exit so the vacuum speaker no longer sees a running test.
		wantsTest = false;
	}
	
	public void StopCrying()
	{

		AudioWrapper.PostEvent("E2_2_BabyStop", gameObject);
	}
	
	public override IEnumerator CheckForTaskComplete()
	{
		yield return null;
	}
	public override int PassedTest()
	{
		return 0;
	}
	
	public void BabyKilled()
	{
		if(AudioWrapper.notUsingWwise){audio.Stop();}
		if (endConvo == null) {
			endConvo = ConversationBuilder.BuildConversationWithName(conversationEndName, passedTest);
		} 
		
		DialogueSystem.main.Enable(endConvo, this, BabyTestOver);
	}
	
	void BabyTestOver()
	{
		testComplete = true;
		// Merit point, sound and save happen only on the first award; the colour, camera and idle
		// steps run every time.
		if (!pointsAwarded)
		{
			AudioWrapper.PostEvent("E2_TestComplete", gameObject);
			UserData.AddMeritPoint();
			pointsAwarded = true;
			SaveManager.AddGameObjectToSaveList(gameObject);
			SaveManager.Save();
		}
		myRenderer.material.SetColor("_EMIColor", new Color(0,0.6f,0,1));
		Samus.instance.CameraTriggerExited();
		Samus.state = Samus.State.Idle;
	}
	
	public override void SaveManager_Load ()
	{
		// A load always treats this speaker as complete and already rewarded.
		testComplete = true;
		pointsAwarded = true;
		myRenderer.material.SetColor("_EMIColor", new Color(0,0.6f,0,1));
	}
	
}
