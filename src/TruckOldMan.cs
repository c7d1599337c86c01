/*
 * Runs two tests, truck and merry-go-round, each worth one merit point. Talking opens a
 * conversation whose callback, TryTruck, picks a cutscene from passed and wired. Each cutscene
 * ends in a conversation whose callback lights a speaker, awards the point and saves. merritPoint1
 * tracks the truck and merritPoint2 the merry-go-round; once both are set, this object and boyDP
 * are destroyed. The save args Simple and Both let SaveManager_Load restore either stage.
 */
using UnityEngine;
using System.Collections;

public class TruckOldMan : SavableObject {
	
	Conversation convo;
	Conversation playgroundConvo;

	Conversation truckEndConvo;
	
	public bool wired;
	public bool passed;
	public Transform cameraPointMRG;
	public Transform cameraPointTruck;
	
	public GameObject largeMushroomDeathParticle;
	
	public Animation wireAnim;
	public Animation merryGoRoundAnim;
	public Animation mushroomAnim;
	
	public Renderer truckTestSpeakerRen;
	public Renderer MgrTestSpeakerRen;
	
	public GameObject boyDP;
	
	[HideInInspector]
	public bool merritPoint1;
	[HideInInspector]
	public bool merritPoint2;
	
	void Start () {
		convo = ConversationBuilder.BuildConversationWithName("Truck Fixed");
		playgroundConvo = ConversationBuilder.BuildConversationWithName("Playground Success");
		truckEndConvo = ConversationBuilder.BuildConversationWithName("Truck Fixed 2");
	}
	
	int junkdelegate () { return 0; }
	
	void Used () {
		Talk();
	}
	
	void Talk () {
		Samus.instance.transferToNIS = true;
		Samus.instance.anim.CrossFade("Idle");
		DialogueSystem.main.Enable(convo, this, TryTruck);
	}
	
	/// <summary>
	/// If not passed and wired, both tests play back to back. If not passed and unwired, only the
	/// truck test plays. If passed and wired, the merry-go-round test plays alone. If passed and
	/// unwired, nothing happens.
	/// </summary>
	void TryTruck () {
		if (!passed) {
			if (wired) {
				StartCoroutine(PlayMGRAndGreenLit());
			} else {
				StartCoroutine(PlaySimpleGreenLit(false));
			}
		} else if (wired) {
			StartCoroutine(PlayMerryGoRoundCatastrophe());
		}
	}
	
	/// <summary>
	/// Same cutscene as PlayMGRAndGreenLit, plus a glitch effect and a save right after the
	/// dialogue opens; its callback awards only the second point.
	/// </summary>
	IEnumerator PlayMerryGoRoundCatastrophe () {
		GlitchScreenEffect.instance.PlaySmallGlitchEvent();
		Samus.instance.CameraTriggerEntered(cameraPointMRG.position, true, false, false);
		yield return new WaitForSeconds(1f);
		AudioWrapper.PostEvent("E2_3_MGRFinish", gameObject);
		yield return new WaitForSeconds(1f);
		wireAnim.Play();
		merryGoRoundAnim.Play();
		yield return new WaitForSeconds(2f);
		mushroomAnim.Play();
		largeMushroomDeathParticle.SetActive(true);
		yield return new WaitForSeconds(2f);
		DialogueSystem.main.Enable(playgroundConvo, this, CallBackFromJustMGR);
		SaveManager.Save();
	}
	
	void CallBackFromJustMGR () {
		if (!merritPoint2) {
			MgrTestSpeakerRen.material.SetColor("_EMIColor", new Color(0f, 0.6f, 0f, 1f));
			SaveManager.AddGameObjectToSaveList(gameObject, "Both");
			AudioWrapper.PostEvent("E2_TestComplete", gameObject);
			UserData.AddMeritPoint();
			merritPoint2 = true;
			SaveManager.Save();
		}
		// Cleanup runs only when the truck point has been earned as well.
		if (merritPoint1 && merritPoint2) {
			StartCoroutine(WaitAndDestroyMeAndTheBoy());
		}
	}
	
	IEnumerator WaitAndDestroyMeAndTheBoy () {
		yield return new WaitForSeconds(1f);
		Samus.instance.CameraTriggerExited();
		Samus.state = Samus.State.Idle;
		Destroy(boyDP);
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Callback for truckEndConvo. It hands back the camera and player state before the point
	/// check, so control returns even when the point was already awarded.
	/// </summary>
	void CallBackFromSimpleGreenLit () {
		Samus.instance.CameraTriggerExited();
		Samus.state = Samus.State.Idle;
		if (!merritPoint1) {
			truckTestSpeakerRen.material.SetColor("_EMIColor", new Color(0f, 0.6f, 0f, 1f));
			AudioWrapper.PostEvent("E2_TestComplete", gameObject);
			UserData.AddMeritPoint();
			merritPoint1 = true;
			SaveManager.Save();
		}
		if (merritPoint1 && merritPoint2) {
			StartCoroutine(WaitAndDestroyMeAndTheBoy());
		}
	}
	
	/// <summary>
	/// fromMGR is true on the combo path, which skips the truck rev, the shake and their two-second
	/// wait. passed is set as soon as the dialogue opens, before its callback runs.
	/// </summary>
	IEnumerator PlaySimpleGreenLit (bool fromMGR) {
		// Registers as Simple only while the merry-go-round point is unearned, so a Both
		// registration from the combo path is not followed by a Simple one.
		if (!merritPoint2) {
			SaveManager.AddGameObjectToSaveList(gameObject, "Simple");
		}
		Samus.instance.CameraTriggerEntered(cameraPointTruck.position, true, false, false);
		yield return new WaitForSeconds(1f);
		if (!fromMGR) {
			AudioWrapper.PostEvent("E2_3_TruckRev", gameObject);
			PlayTruckShakeAnimation();
			yield return new WaitForSeconds(2f);
		}
		DialogueSystem.main.Enable(truckEndConvo, this, CallBackFromSimpleGreenLit);
		passed = true;
	}
	
	IEnumerator PlayMGRAndGreenLit () {
		
		Samus.instance.CameraTriggerEntered(cameraPointMRG.position, true, false, false);
		yield return new WaitForSeconds(1f);
		AudioWrapper.PostEvent("E2_3_MGRFinish", gameObject);
		yield return new WaitForSeconds(1f);
		wireAnim.Play();
		merryGoRoundAnim.Play();
		yield return new WaitForSeconds(2f);
		mushroomAnim.Play();
		largeMushroomDeathParticle.SetActive(true);
		yield return new WaitForSeconds(2f);
		DialogueSystem.main.Enable(playgroundConvo, this, ComboCallBack);
		
	}
	
	void ComboCallBack () {
		StartCoroutine(_ComboCallBack());
	}
	
	IEnumerator _ComboCallBack () {
		
		// Awards the merry-go-round point without saving; the save comes in
		// CallBackFromSimpleGreenLit once the truck point is awarded too.
		if (!merritPoint2) {
			MgrTestSpeakerRen.material.SetColor("_EMIColor", new Color(0f, 0.6f, 0f, 1f));
			SaveManager.AddGameObjectToSaveList(gameObject, "Both");
			AudioWrapper.PostEvent("E2_TestComplete", gameObject);
			UserData.AddMeritPoint();
			merritPoint2 = true;
		}
		
		yield return new WaitForSeconds(0.7f);
		StartCoroutine(PlaySimpleGreenLit(true));
		
	}
	
	void PlayTruckShakeAnimation () {
		Debug.Log("TO DO: Truck animation");
	}
	
	void WiFi () {
		OnScreenMessages.ShowText(Strings.iShouldJustTalk);
	}
	
	/// <summary>
	/// Every saved arg marks the truck test as passed. Both lights both speakers and jumps the
	/// merry-go-round and mushroom animations to their last frame by playing them with
	/// normalizedTime set to 1.
	/// </summary>
	public override void SaveManager_Load (string arg) {
		passed = true;
		if (arg == "Simple") {
			truckTestSpeakerRen.material.SetColor("_EMIColor", new Color(0f, 0.6f, 0f, 1f));
			merritPoint1 = true;
		}
		if (arg == "Both") {
			truckTestSpeakerRen.material.SetColor("_EMIColor", new Color(0f, 0.6f, 0f, 1f));
			merritPoint1 = true;
			MgrTestSpeakerRen.material.SetColor("_EMIColor", new Color(0f, 0.6f, 0f, 1f));
			merritPoint2 = true;
			// Unparented first so that destroying this object below cannot take these animated
			// objects with it.
			merryGoRoundAnim.transform.parent = null;
			mushroomAnim.transform.parent = null;
			merryGoRoundAnim.gameObject.SetActive(true);
			mushroomAnim.gameObject.SetActive(true);
			merryGoRoundAnim.Play();
			mushroomAnim.Play();
			merryGoRoundAnim["Take 001"].normalizedTime = 1;
			mushroomAnim["Take 001"].normalizedTime = 1;
			
			Destroy(boyDP);
			Destroy(gameObject);
			
		}
	}
	
}
