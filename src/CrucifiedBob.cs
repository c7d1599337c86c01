/*
 * Runs a cloaked figure that the player reveals by networking to it and then talks to. Start sets
 * the material fully camouflaged. OnBecameVisible offers the WiFi data point while fully cloaked
 * and the talk data point otherwise. WiFi runs the BecomeVisible animation and then opens the
 * wake-up conversation. DialogueEnd records that the conversation happened, saves the first time,
 * and swaps the WiFi point for the talk point. hasTalkedTo reaches the conversation through
 * HasTalkedGate via hasTalkedDel, and SaveManager_Load rebuilds the decloaked state, plus the rat,
 * from the saved tag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CrucifiedBob : SavableObject
{
	public DataPoint dataPointWiFi;
	public DataPoint dataPointTalk;
	private float faceGlowAmount = 1.0f;
	private float camoAmount;
	public Material myMat;
	public GameObject decloakParticles;
	public bool isMyFriend;
	private bool tryingToBecomeVisible;
	private bool hasTalkedTo;
	public GameObject rat;
	public GameObject scaredRat;
	public bool talkedAboutTheRat;
	public GameObject camoCamera;
	private Conversation wakeUpConversation;
	public GameObject[] droidTriggersToDeleteOnLoad;
	public Delegates.IntDelegate hasTalkedDel;

	/// <summary>
	/// Returns 1 once the first conversation has ended and 0 before. It is handed to
	/// ConversationBuilder through hasTalkedDel, so the conversation can query it.
	/// </summary>
	public int HasTalkedGate()
	{
		if(hasTalkedTo)
			return 1;
		else
			return 0;	
	}

	void Awake()
	{
		UserData.AddMeaningfulPoint();
		// Registered in Awake so hasTalkedDel is already set when Start passes it to
		// BuildConversationWithName.
		this.hasTalkedDel += this.HasTalkedGate;
	}

	IEnumerator Start()
	{
		// Starts at camo 1 and glow 0 and writes both to the material, so the shader matches the
		// fields before any animation.
		camoAmount = 1.0f;
		faceGlowAmount = 0.0f;
		myMat.SetFloat("_FaceGlowIntensity",faceGlowAmount);
		myMat.SetFloat("_Camo",camoAmount);
		wakeUpConversation = ConversationBuilder.BuildConversationWithName("Damaged Arid",hasTalkedDel);
		yield return new WaitForSeconds(0.5f);

		// Rechecked after the wait, so a load that set hasTalkedTo during those 0.5 s skips the
		// idle ambience.
		if(!hasTalkedTo)
		{
			AudioWrapper.PostEvent("Area1_BGCrossIdle",gameObject);
		}
	}

	void OnBecameVisible()
	{
		// camoAmount is exactly 1 only while fully cloaked. Then the camo camera runs and
		// networking is offered; otherwise talking is offered.
		if(camoAmount == 1)
		{
			camoCamera.SetActive(true);
			dataPointWiFi.enabled=true;
		}
		else
		{
			dataPointTalk.enabled=true;
		}
	}

	void OnBecameInvisible()
	{
		if(camoAmount == 1)
		{
			if(camoCamera)
				camoCamera.SetActive(false);
		}
	}

	void IAmYourFriend()
	{
		isMyFriend=true;
		dataPointWiFi.enabled=false;
		dataPointTalk.enabled=true;
	}

	void GuidanceSystemOnline()
	{
	}

	void TalkedAboutTheRat()
	{
		talkedAboutTheRat = true;
	}

	void AcivateRat()
	{
		scaredRat.SetActive(true);
		rat.SetActive(true);
		talkedAboutTheRat = true;
		// The "TalkedAboutRat" tag is what SaveManager_Load checks to bring the rat back.
		SaveManager.AddGameObjectToSaveList(this.gameObject,"TalkedAboutRat");
	}

	IEnumerator WiFi()
	{
		if(UserData.canWiFi)
		{
			// Before the first conversation, networking decloaks the figure and starts the talk;
			// afterwards the player is told to talk instead.
			if(!hasTalkedTo)
			{
				
				tryingToBecomeVisible = true;
				Samus.instance.transferToNIS = true;
				StartCoroutine(BecomeVisible());
				// The 3 s wait lets BecomeVisible play first. The "Talked" tag lets a later load
				// restore the decloaked look.
				yield return new WaitForSeconds(3.0f);
				SaveManager.AddGameObjectToSaveList(this.gameObject,"Talked");
				DialogueSystem.main.Enable(wakeUpConversation,this);
					
			}
			else
			{
				OnScreenMessages.ShowText(Strings.iShouldJustTalk);
			}
		}
		else
		{
			BlurryTextWriter.instance.WriteLine(1,Strings.networkInterfaceDisabled,true);

			// The status tutorial is queued only while UserData says it hasn't been seen.
			if(!UserData.hasSeenStatusTutorial)
				StartCoroutine(StartStatusTutorial());
		}
	}

	IEnumerator StartStatusTutorial()
	{
		yield return new WaitForSeconds(3.0f);
		BlurryTextWriter.instance.Clear();
		DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("Networking 1_1"),
		                           this,
		                           StatusScreen.instance.StatusTutorial);
	}

	IEnumerator Talk()
	{
		Samus.instance.transferToNIS = true;
		yield return new WaitForSeconds(0.1f);
		DialogueSystem.main.Enable(wakeUpConversation,this);
	}

	/// <summary>
	/// Flickers the cloak off: camo goes 1→0, then 0.5, 0, 0.5, 0. Each leg steps once per frame
	/// until it lands exactly on its target, which MoveTowards reaches exactly, so the != tests
	/// end. The first leg runs at 2/s and takes 0.5 s. Later legs run at 4/s and take 0.125 s each,
	/// in which face glow, moving at 2/s, shifts only 0.25.
	/// </summary>
	IEnumerator BecomeVisible()
	{
		AudioWrapper.PostEvent("Area1_CrossARIDDecloak",gameObject);
		if(AudioWrapper.notUsingWwise)
		{
			audio.Play();	
		}
		decloakParticles.SetActive(true);
		isMyFriend=true;
			
		while(camoAmount != 0.0f)
		{
			camoAmount = Mathf.MoveTowards(camoAmount,0f,Time.deltaTime * 2.0f);
			faceGlowAmount = Mathf.MoveTowards(faceGlowAmount,1.0f,Time.deltaTime * 2.0f);
			myMat.SetFloat("_FaceGlowIntensity",faceGlowAmount);
			myMat.SetFloat("_Camo",camoAmount);
			yield return null;
		}
	
		while(camoAmount != 0.5)
		{
			camoAmount = Mathf.MoveTowards(camoAmount,0.5f,Time.deltaTime * 4.0f);
			faceGlowAmount = Mathf.MoveTowards(faceGlowAmount,0.5f,Time.deltaTime * 2.0f);
			myMat.SetFloat("_FaceGlowIntensity",faceGlowAmount);
			myMat.SetFloat("_Camo",camoAmount);
			yield return null;
		}

		while(camoAmount != 0.0f)
		{
			camoAmount = Mathf.MoveTowards(camoAmount,0f,Time.deltaTime * 4.0f);
			faceGlowAmount = Mathf.MoveTowards(faceGlowAmount,1.0f,Time.deltaTime * 2.0f);
			myMat.SetFloat("_FaceGlowIntensity",faceGlowAmount);
			myMat.SetFloat("_Camo",camoAmount);
			yield return null;
		}

		while(camoAmount != 0.5f)
		{
			camoAmount = Mathf.MoveTowards(camoAmount,0.5f,Time.deltaTime * 4.0f);
			this.faceGlowAmount = Mathf.MoveTowards(faceGlowAmount,0.5f,Time.deltaTime * 2.0f);
			myMat.SetFloat("_FaceGlowIntensity",faceGlowAmount);
			myMat.SetFloat("_Camo",camoAmount);
			yield return null;
		}

		while(camoAmount != 0.0f)
		{
			camoAmount = Mathf.MoveTowards(camoAmount,0f,Time.deltaTime * 4.0f);
			this.faceGlowAmount = Mathf.MoveTowards(faceGlowAmount,1.0f,Time.deltaTime * 2.0f);
			myMat.SetFloat("_FaceGlowIntensity",faceGlowAmount);
			myMat.SetFloat("_Camo",camoAmount);
			yield return null;
		}
		// Fully visible now, so the camo camera is no longer needed.
		camoCamera.SetActive(false);
	}

	/// <summary>
	/// Re-cloaks toward 1 and stops early if tryingToBecomeVisible is set again meanwhile, so it
	/// doesn't fight BecomeVisible over the material.
	/// </summary>
	IEnumerator BecomeInvisible()
	{
		tryingToBecomeVisible = false;
		while(camoAmount != 1.0f)
		{
			camoAmount = Mathf.MoveTowards(camoAmount,1.0f,Time.deltaTime*2.0f);
			this.faceGlowAmount = Mathf.MoveTowards(faceGlowAmount,0f,Time.deltaTime * 2.0f);
			myMat.SetFloat("_FaceGlowIntensity",faceGlowAmount);
			myMat.SetFloat("_Camo",camoAmount);

			if(tryingToBecomeVisible)
				break;

			yield return null;
		}
	}

	void DialogueEnd()
	{
		Samus.instance.transferToNIS = false;
		Samus.state = Samus.State.IdleWithWeapon;

		// Tested before hasTalkedTo is set below, so only the first conversation end triggers a
		// save.
		if(!hasTalkedTo)
		{
			SaveManager.Save();
		}

		hasTalkedTo = true;

		dataPointWiFi.enabled = false;
		dataPointTalk.enabled = true;
	}

	IEnumerator AfterMonologueText()
	{
		yield return new WaitForSeconds(1.0f);
	}

	void Used()
	{
		// The conversation can be reopened only after the first one has ended.
		if(hasTalkedTo)
		{
			DialogueSystem.main.Enable(wakeUpConversation,this);

		}
		else
		{
			OnScreenMessages.ShowText(Strings.iCant);
		}
	}

	/// <summary>
	/// Any saved tag means the first talk already happened, so it jumps straight to the decloaked
	/// look. Only "TalkedAboutRat" also re-enables the rat and its flag.
	/// </summary>
	public override void SaveManager_Load(string arg)
	{
		hasTalkedTo = true;
		camoAmount = 0.0f;
		myMat.SetFloat("_FaceGlowIntensity",1);
		myMat.SetFloat("_Camo",0);

		if(arg == "TalkedAboutRat")
		{
			if(rat)
				rat.SetActive(true);
			talkedAboutTheRat = true;
		}
	}

	public void SwitchOffFaceGlow()
	{
		// Writes intensity 1 to the material; faceGlowAmount itself is left unchanged.
		myMat.SetFloat("_FaceGlowIntensity",1);
	}
}
