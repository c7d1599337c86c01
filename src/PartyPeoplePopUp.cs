/*
 * Makes three party guests pop up the first time the trigger is entered after each matching
 * speaker flag is set, and saves which ones have appeared. Flags one, two and three keep a guest
 * from popping twice. The save string records them in order as "1" or "0".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PartyPeoplePopUp : SavableObject {

	public CarsTestSpeaker carsSpeaker;
	public TruckOldMan truckSpeaker;
	public Animation kidAnim;
	public Animation ladyAnim;
	public Animation manAnim;
	private bool one;
	private bool two;
	private bool three;
	private bool shouldSave;

	void TriggerEntered(){
		if (!one && truckSpeaker.merritPoint1){
			one = true;
			StartCoroutine(PopUpOldMan());
			shouldSave = true;
		}
		if (!two && truckSpeaker.merritPoint2){
			two = true;
			StartCoroutine(PopUpKid());
			shouldSave = true;
		}
		if (!three && carsSpeaker.pointsAwarded){
			three = true;
			StartCoroutine(PopUpLady());
			shouldSave = true;
		}
		if (shouldSave){
			shouldSave = false;
			
			// For example, with the old man and lady shown, the saved string is "1,0,1".
			string[] t = new string[]{"0", "0", "0"};
			if (one){
				t[0] = "1";
			}
			if (two){
				t[1] = "1";
			}
			if (three){
				t[2] = "1";
			}
			string save = t[0]+","+t[1]+","+t[2];
			SaveManager.AddGameObjectToSaveList(this.gameObject, save);
		}
	}
	
	/// <summary>
	/// Delays of 0.2, 0.6 and 1 second stagger the three pop-ups when they fire together.
	/// </summary>
	IEnumerator PopUpOldMan(){
		yield return new WaitForSeconds(0.2f);
		AudioWrapper.PostEvent("E2_3_PartyPopUpPerson", manAnim.gameObject);
		manAnim.Play();
	}
	
	IEnumerator PopUpKid(){
		yield return new WaitForSeconds(0.6f);
		AudioWrapper.PostEvent("E2_3_PartyPopUpPerson", kidAnim.gameObject);
		kidAnim.Play();
	}
	
	IEnumerator PopUpLady(){
		yield return new WaitForSeconds(1f);
		AudioWrapper.PostEvent("E2_3_PartyPopUpPerson", ladyAnim.gameObject);
		ladyAnim.Play();
	}
	
	override public void SaveManager_Load(string message){
		// Splits on the comma character. For each "1" it sets the flag and jumps the clip to its
		// end at normalizedTime 1, so the guest appears already popped up, with no sound.
		string[] truths = message.Split(","[0]);
		if (truths[0] == "1"){
			one = true;
			manAnim.Play();
			manAnim["PartyPopUp_OldMan"].normalizedTime = 1f;
		}
		if (truths[1] == "1"){
			two = true;
			kidAnim.Play();
			kidAnim["PartyPopUp_Kid"].normalizedTime = 1f;
		}
		if (truths[2] == "1"){
			three = true;
			ladyAnim.Play();
			ladyAnim["PartyPopUp_Lady"].normalizedTime = 1f;
		}
	}
}
