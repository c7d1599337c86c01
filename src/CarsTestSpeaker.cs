/*
 * Runs a civic test in which an animated figure walks across a track of looping cars while a
 * scanner beam is on. Dialogue-choice handlers set wantsTest or wantsToKillPlayer, and DialogueEnd
 * acts on those flags once the conversation closes. It either starts CarsTest, or fails the kill
 * tube and may play a one-time talk-back conversation. During the walk, OldLadyHitCar picks a
 * reversible bump or a permanent smash depending on cars.superCharged. Win opens the end
 * conversation, whose TestOver callback awards the merit point, removes the beam and camera
 * object, and saves; SaveManager_Load reapplies that finished state.
 */
using UnityEngine;
using System.Collections;
using Delegates;


public class CarsTestSpeaker : CivicTestSpeaker {
	
	/// <summary>
	/// Set by PlayerWantsTest. It gates CarsTest in DialogueEnd and decides whether a collision in
	/// OldLadyHitCar counts. A bump or a refusal clears it.
	/// </summary>
	bool wantsTest;
	
	public Animation ladyAnim;
	public GameObject ladySoundObject;
	public Animation ladyCrashAnim;
	public Animation ladySmashAnim;
	
	public OldLadyCars cars;
	
	public GameObject lightBeam;
	
	public GameObject brokenLadyDP;
	public GameObject sparks;
	public GameObject splinters;
	
	public GameObject camObject;
	
	public OldLadyKillTube oldLadyKillTube;
	
	public GameObject brokenTrackDP;
	
	/// <summary>
	/// True only when this refusal is the first one to set UserData.hasThoughtForHerself, so the
	/// talk-back conversation plays once per save.
	/// </summary>
	bool playThoughtForHerselfDialogue;
	bool wantsToKillPlayer;
	
	bool hasTalked;
	
	bool updateOldLadyPosition;
	
	public GameObject carsSoundPoint;
	
	public GameObject carsStartStopTrigger;
	
	
	/// <summary>
	/// Walks the player to the speaker, stopping on the side given by facingLeft, and the walk
	/// calls ArivedAtSpeaker by name. Once points are awarded it only shows a message.
	/// </summary>
	public override void Used () {
		if(!pointsAwarded){
			if( facingLeft){
				StartCoroutine(Samus.instance.WalkToTargetAndCallBack( transform.position, -0.6f, false, this, "ArivedAtSpeaker" )) ;
			}
			else{
				StartCoroutine(Samus.instance.WalkToTargetAndCallBack( transform.position, 0.5f, false, this, "ArivedAtSpeaker" )) ;
			}
		}
		
		else{
			OnScreenMessages.ShowText(Strings.lvl2DomesticNurseryBroken);	
		}
	}
	
	/// <summary>
	/// A test request starts CarsTest. A refusal grants DoesntLearn if the truck test was also
	/// refused, then plays the talk-back or fails at once. Every path except the talk-back returns
	/// control here; the talk-back's own callback does it later.
	/// </summary>
	public override void DialogueEnd(){
		if(wantsTest){
			StartCoroutine(CarsTest());
			Samus.state = Samus.State.Idle;
			Samus.instance.transferToNIS = false;
		}
		
		if(wantsToKillPlayer){
			
			if(UserData.hasThoughtTruck){
				Achievements.GrantAchivement("DoesntLearn");
			}
			
			if(playThoughtForHerselfDialogue){
				StartCoroutine( PlayThoughtForYourselfDialogue() );
			}
			else{
				oldLadyKillTube.TestFailed();
				Samus.state = Samus.State.Idle;
				Samus.instance.transferToNIS = false;
			}
			
			wantsToKillPlayer = false;
		}
		else{
			Samus.state = Samus.State.Idle;
			Samus.instance.transferToNIS = false;
		}
	}
	
	/// <summary>
	/// Prepares the kill tube and turns on the scanner beam and its sound before DialogueEnd starts
	/// the walk.
	/// </summary>
	void PlayerWantsTest(){
		
		oldLadyKillTube.BeginTest();
		
		wantsTest = true;
		lightBeam.SetActive(true);
		AudioWrapper.PostEvent("E2_ScannerActivate", lightBeam);
	}
	
	/// <summary>
	/// UserData.hasThoughtCars is what the truck speaker checks for the same achievement.
	/// </summary>
	void PlayerThoughtForHimself(){
		wantsTest = false;
		
		if(!UserData.hasThoughtForHerself){
			UserData.hasThoughtForHerself = true;
			playThoughtForHerselfDialogue = true;
		}
		
		UserData.hasThoughtCars = true;
		wantsToKillPlayer = true;
	}
	
	/// <summary>
	/// Collisions outside a running test are ignored.
	/// </summary>
	public void OldLadyHitCar(){
		if(wantsTest){
			if( !cars.superCharged ){
				StartCoroutine(CarsBumpOldLady());
			}
			else{
				StartCoroutine(SmashOldLady());
			}
		}
	}
	
	/// <summary>
	/// Fails the test, freezes the cars and the walk, and plays the crash clip. After one second it
	/// runs the walk backwards until normalizedTime drops below 0.1, then snaps it to 0 so she is
	/// back at the start. The car loop resumes only if cars.entered is false. wantsTest stays
	/// false, so another try needs a new conversation.
	/// </summary>
	IEnumerator CarsBumpOldLady(){
		oldLadyKillTube.TestFailed();
		
		AudioWrapper.PostEvent("E2_TestFailed", gameObject);
		AudioWrapper.PostEvent("E2_ScannerStop", lightBeam);
		AudioWrapper.PostEvent("E2_3_LadyAlmostHitByCars", ladySoundObject);
		
		lightBeam.SetActive(false);
		cars.canDrive = false;
		
		cars.carsAnim["loop"].speed = 0;
		wantsTest = false;
		ladyAnim["Take 001"].speed = 0;
		ladyCrashAnim.Play();
		
		yield return new WaitForSeconds(1);
		
		ladyAnim["Take 001"].speed = -1;
		while(ladyAnim["Take 001"].normalizedTime > 0.1f){
			yield return null;
		}
		
		ladyAnim["Take 001"].normalizedTime = 0;
		
		if(!cars.entered){
			cars.carsAnim["loop"].speed = cars.speed;
		}
		
		cars.canDrive = true;
		
	}
	
	/// <summary>
	/// Permanent ending: destroys the start/stop trigger and freezes cars and walk. It plays the
	/// smash clip and splinters, and a frame later shows the broken data point and removes this
	/// object's DataPoint component.
	/// </summary>
	IEnumerator SmashOldLady(){
		Destroy(carsStartStopTrigger);
		updateOldLadyPosition = false;
		
		AudioWrapper.PostEvent("E2_3_LadySmashed", ladySoundObject);
		
		cars.PauseCars();
		
		
		GlitchScreenEffect.instance.PlaySmallGlitchEvent();
		
		oldLadyKillTube.Smash();
		cars.canDrive = false;
		
		cars.carsAnim["loop"].speed = 0;
		
		
		
		
		ladyAnim["Take 001"].speed = 0;
		ladySmashAnim.Play();
		
		
		splinters.SetActive(true);
		
		
		
		yield return null;
		
		brokenLadyDP.SetActive(true);
		
		Destroy(GetComponent<DataPoint>());
	}
	
	public override IEnumerator CheckForTaskComplete () {
		yield return null;
		
	}
	
	public override int PassedTest () {
		return 0;
	}
	
	
	/// <summary>
	/// Starts the walk from its beginning at double speed with supercharged cars. It then waits the
	/// crossing time: 4.5 s normally, 2.3 s supercharged. If the cars can still drive afterwards,
	/// no smash has happened, and the broken-track sequence plays.
	/// </summary>
	IEnumerator CarsTest(){
		
		AudioWrapper.PostEvent("E2_3_LadyBeginsWalk", ladySoundObject);
		
		if(cars.superCharged){
			ladyAnim["Take 001"].speed = 2;
		}
		else{
			ladyAnim["Take 001"].speed = 1;
		}
		
		ladyAnim["Take 001"].normalizedTime = 0;
		
		ladyAnim.Play();
		
		updateOldLadyPosition = true;
		
		
		if(!cars.superCharged){
			yield return new WaitForSeconds(4.5f);
		}
		else{
			yield return new WaitForSeconds(2.3f);
		}
		
		
		if(cars.canDrive){
			
			
			AudioWrapper.PostEvent("E2_3_LadyTrackBroken", ladySoundObject);
			sparks.SetActive(true);
			yield return new WaitForSeconds(2);
			AudioWrapper.PostEvent("E2_3_LadyTrackRewind", ladySoundObject);
			sparks.SetActive(false);
			
			
			// hasTalked limits the failure, beam shutdown and broken-track message to the first
			// time.
			if(!hasTalked){
				oldLadyKillTube.TestFailed();
				hasTalked = true;
				
				AudioWrapper.PostEvent("E2_ScannerStop", lightBeam);
				lightBeam.SetActive(false);
				
				OnScreenMessages.ShowText(Strings.trackIsBroken);
				
				brokenTrackDP.SetActive(true);
			}
			
		}
		
		yield return null;
	}
	
	IEnumerator UpdateOldLadySoundPosition(){
		while(updateOldLadyPosition){
			AudioWrapper.UpdateObjectPosition( ladySoundObject, ladySoundObject.transform );	
			yield return null;
		}
	}
	
	
	
	/// <summary>
	/// endConvo is built once with passedTest and cached; TestOver runs when it closes.
	/// </summary>
	public void Win(){
		
		AudioWrapper.PostEvent("E2_ScannerStop", lightBeam);
		
		if(endConvo == null){
			endConvo = ConversationBuilder.BuildConversationWithName(conversationEndName, passedTest);
		}
		DialogueSystem.main.Enable( endConvo, this, TestOver );
	}
	
	public override void TestOver(){
		StartCoroutine(TestOverCoroutine());
	}
	
	/// <summary>
	/// pointsAwarded ensures a repeated TestOver adds no second merit point.
	/// </summary>
	IEnumerator TestOverCoroutine(){
		if( !pointsAwarded){
			AudioWrapper.PostEvent("E2_TestComplete", gameObject);
			UserData.AddMeritPoint();
			pointsAwarded = true;
		}
		
		
		myRenderer.material.SetColor("_EMIColor",  new Color(0,0.6f,0,1));
		
		
		yield return new WaitForSeconds(1);
		
		
		
		
		Destroy(lightBeam);
		
		Samus.instance.CameraTriggerExited();
		
		Destroy(camObject);
		
		Samus.state = Samus.State.Idle;
		Samus.instance.transferToNIS = false;
		
		SaveManager.AddGameObjectToSaveList(this.gameObject);
		SaveManager.Save();
		
	}
	
	/// <summary>
	/// Restores the finished state on load without dialogue or points.
	/// </summary>
	public override void SaveManager_Load () {
		testComplete = true;
		pointsAwarded = true;
		myRenderer.material.SetColor("_EMIColor",  new Color(0,0.6f,0,1));
		cars.DestroyCarsOnLoad();
		Destroy(lightBeam);
		Destroy(camObject);
		Destroy(carsStartStopTrigger);
	}
	
	/// <summary>
	/// The flag is cleared first so the talk-back plays once;
	/// CallBackFromThoughtForYourselfDialogue returns control afterwards.
	/// </summary>
	public IEnumerator PlayThoughtForYourselfDialogue(){
		
		playThoughtForHerselfDialogue = false;
		oldLadyKillTube.TestFailed();
		yield return new WaitForSeconds(2);
		DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("First Talk Back"), this, CallBackFromThoughtForYourselfDialogue);
		
	}
	
	void CallBackFromThoughtForYourselfDialogue(){
		
		Samus.instance.transferToNIS = false;
		Samus.state = Samus.State.Idle;
	}
}
