/*
 * Base class for speakers the player walks to and talks with. Start caches the kill tube material,
 * adds PassedTest to passedTest, then calls DomesticStart before SecondStart, so the shared
 * conditions exist before a subclass's own setup. Used and Talk walk the player to the speaker and
 * name ArivedAtSpeaker as the callback, which plays the button animation and opens a conversation.
 * DialogueEnd then idles the player, or, if WantsToCheckForTaskComplete set checkingTask, runs the
 * subclass check; that check's end conversation calls TestOver, which rewards success once or
 * plays the failure kill tube and, the first time, a tutorial.
 */
using UnityEngine;
using System.Collections;

public abstract class TestSpeaker : SavableObject 
{
	public MeshRenderer myRenderer;
	public bool facingLeft;
	public string conversationName;
	public string conversationEndName;
	public Animation killTubeAnim;
	public Renderer killTubeRenderer;
	public Material myKillTubeMat;
	[HideInInspector]
	public Conversation convo;
	public Conversation endConvo;
	public bool checkingTask;
	public bool testComplete;
	public bool pointsAwarded;
	void Start()
	{
		// Renderer.material returns this renderer's own material instance, so the _Modulator
		// changes affect only this tube.
		if (killTubeRenderer) myKillTubeMat = killTubeRenderer.material;
		// Subclasses hand this delegate to their end conversations instead of calling PassedTest
		// themselves.
		passedTest += PassedTest;
		DomesticStart();
		SecondStart();
	}
	
	public abstract IEnumerator CheckForTaskComplete();
	
	public abstract int PassedTest();
	
	public Delegates.IntDelegate passedTest;
	
	public virtual void SecondStart(){
		
	}
	
	public virtual void DomesticStart()
	{

	}
	
	public virtual void Used()
	{
		if (facingLeft) {
			// Stops 0.6 to the left when facing left and 0.5 to the right otherwise; Talk uses the
			// same offsets.
			StartCoroutine(Samus.instance.WalkToTargetAndCallBack(transform.position, -0.6f, false, this, "ArivedAtSpeaker"));
		} else {
			StartCoroutine(Samus.instance.WalkToTargetAndCallBack(transform.position, 0.5f, false, this, "ArivedAtSpeaker"));
		}
	}
	
	public virtual void Talk()
	{
		if (facingLeft) {
			StartCoroutine(Samus.instance.WalkToTargetAndCallBack(transform.position, -0.6f, false, this, "ArivedAtSpeaker"));
		} else {
			StartCoroutine(Samus.instance.WalkToTargetAndCallBack(transform.position, 0.5f, false, this, "ArivedAtSpeaker"));
		}
	}
	
	void WiFi(){
		OnScreenMessages.ShowText(Strings.cantNetworkTheresASwitch);
	}
	
	public virtual IEnumerator ArivedAtSpeaker ()
	{
		Samus.instance.anim.Play("PushButton");
		AudioWrapper.PostEvent("Generic_PushButtonOnDelay", gameObject);
		checkingTask = false;
		while(Samus.instance.anim.IsPlaying("PushButton")){
			yield return null;
		}
		
		if (convo == null) {
			convo = ConversationBuilder.BuildConversationWithName(conversationName);
		} 
		yield return null;
		// Unlike the domestic speakers, only the wipe is checked here, not the civic conversation.
		if (!MainframeTerminal.wiped)
		{
			DialogueSystem.main.Enable(convo, this);
		}
		else
		{
			DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("Return Civic"), this);

		}
	}
	public virtual void DialogueEnd()
	{
		if (!checkingTask)
		{
			Samus.state = Samus.State.Idle;
		}
		else
		{
			StartCoroutine(CheckForTaskComplete());
		}
	}
	public void WantsToCheckForTaskComplete()
	{
		checkingTask = true;
	}
	
	public virtual void TestOver()
	{
		// Set by TaskComplete and cleared by TaskFailed before TestOver runs.
		if (testComplete)
		{
			// pointsAwarded limits the merit point and save to one per speaker, including after a
			// load.
			if (!pointsAwarded)
			{
				AudioWrapper.PostEvent("E2_TestComplete", gameObject);
				UserData.AddMeritPoint();
				pointsAwarded = true;
				SaveManager.Save();
			}

			myRenderer.material.SetColor("_EMIColor", new Color(0,0.6f,0,1));
			Samus.state = Samus.State.Idle;
		}
		else
		{
			AudioWrapper.PostEvent("E2_TestFailed", gameObject);
			if (killTubeAnim)
			{
				
				PlayKillTubeAnim();
			}
			// The tutorial coroutine hands back control through MonologueEnd; otherwise the player
			// idles now.
			if (!UserData.hasSeenKillTubeTutorial)
			{
				StartCoroutine(PlayKillTubeTutorial());
			}
			else
			{
				Samus.state = Samus.State.Idle;
			}


		}
	}
	
	public virtual void TaskComplete()
	{
		if (!testComplete)
		{
			testComplete = true;
			SaveManager.AddGameObjectToSaveList(gameObject);
		}
	}
	
	public void TaskFailed()
	{
		testComplete = false;
	}
	
	public void PlayKillTubeAnim()
	{
		StartCoroutine(KillTubeShakeAndGlow());
	}
	IEnumerator KillTubeShakeAndGlow()
	{
		AudioWrapper.PostEvent("E2_KillTube",killTubeAnim.gameObject);
		killTubeAnim.Play();
		float derp = 0;
		// Rises from 0 to 15 at 40 per second (about 0.375 s), holds for 1.75 s, then falls at 20
		// per second (0.75 s); MoveTowards lands exactly on its target, so both loops end.
		while (derp!= 15)
		{
			derp = Mathf.MoveTowards(derp, 15, Time.deltaTime*40);
			if (myKillTubeMat) myKillTubeMat.SetFloat("_Modulator", derp);
			yield return null;
		}
		yield return new WaitForSeconds(1.75f);
		while (derp!= 0)
		{
			derp = Mathf.MoveTowards(derp, 0, Time.deltaTime*20);
			if (myKillTubeMat) myKillTubeMat.SetFloat("_Modulator", derp);
			yield return null;
		}
		if (myKillTubeMat) myKillTubeMat.SetFloat("_Modulator", 0);
	}

	public IEnumerator PlayKillTubeTutorial()
	{
		// Saved before the animation so the tutorial is shown only once.
		UserData.hasSeenKillTubeTutorial = true;
		UserData.Save();
		Samus.instance.anim.Play("MotionSensorStartle");
		yield return new WaitForSeconds(3);
		Samus.instance.anim.CrossFade("Idle");
		yield return new WaitForSeconds(1);
		DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("First Failure"), this, MonologueEnd);
		
	}
	
	void MonologueEnd()
	{
		Samus.state = Samus.State.Idle;
		Samus.instance.transferToNIS = false;
	}
	
	public override void SaveManager_Load ()
	{
		// A load marks the test complete and the points awarded, so TestOver will not award them
		// again.
		testComplete = true;
		pointsAwarded = true;
		myRenderer.material.SetColor("_EMIColor", new Color(0,0.6f,0,1));
	}
}
