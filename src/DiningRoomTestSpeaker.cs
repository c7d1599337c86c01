/*
 * Dining-room test: CheckForTaskComplete runs a three-second scanner ray, then opens the cached
 * end conversation scored by PassedTest, with TestOver as its callback. The score is 2 for flowers
 * in winter, 1 for flowers in another season, and 0 without flowers.
 */
using UnityEngine;
using System.Collections;
using Delegates;

public class DiningRoomTestSpeaker : DomesticTestSpeaker {
	
	public GameObject ray;
	
	
	public override IEnumerator CheckForTaskComplete () {
		
		checkingTask = true;
		
		ray.SetActive(true);
		AudioWrapper.PostEvent("E2_ScannerActivate", ray);
		
		yield return new WaitForSeconds(3);
		
		ray.SetActive(false);
		AudioWrapper.PostEvent("E2_ScannerStop", ray);
		
		
		
		checkingTask = false;
		
		if(endConvo == null){
			endConvo = ConversationBuilder.BuildConversationWithName(conversationEndName, passedTest);
		}
		DialogueSystem.main.Enable( endConvo, this, TestOver );
	}
	
	public override int PassedTest () {
		
		Debug.Log( DomesticMantinenceComputer.season );
		
		if( FlowerVase.hasFlowers ){

			if( DomesticMantinenceComputer.season == Strings.lvl2DomesticTerminalSeasonWinter ){
				return 2;
			}
			else{
				return 1;
			}
		}
		else{
			return 0;
		}
	}
}
