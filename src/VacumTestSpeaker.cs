/*
 * Vacuum test: the scan passes when VacumScanner.covered is true, which also sets the static
 * hasVacumed that the kitchen speaker reads. On failure, TestOver branches on
 * RustyBracket.hasBeenSmashed and on the nursery speaker's state. With the bracket smashed and the
 * baby test running and unfinished, KillTheBaby plays its sequence and ends by calling
 * nurserySpeaker.BabyKilled; with the bracket intact, the kill tube plays.
 */
using UnityEngine;
using System.Collections;

public class VacumTestSpeaker : DomesticTestSpeaker
{
	public bool cheat = false;
	public NurseryTestSpeaker nurserySpeaker;
	public GameObject ray;
	public Animation anim;
	public Animation tube;
	
	public Animation baby;
	
	public Transform cameraPoint;
	public static bool hasVacumed = false;
	public bool groceryStoreOpen = false;
	
	void Awake()
	{
		if (cheat)
		{
			Debug.LogWarning("Vacum Speaker cheating!");
			// Sets the shared static flag as if the vacuum test had already passed.
			hasVacumed = true;
		}
	}
	

	public override IEnumerator CheckForTaskComplete ()
	{
		
		AudioWrapper.PostEvent("E2_ScannerActivate", gameObject);
		anim.Play();
		yield return new WaitForSeconds(0.2f);
		// After 0.2 s the ray appears only when the scanner is uncovered.
		if (!VacumScanner.covered)
		{
			ray.SetActive(true);
		}
		while(anim.isPlaying)
		{
			yield return null;
		}
		
		ray.SetActive(false);
		AudioWrapper.PostEvent("E2_ScannerStop", gameObject);
		
		if (VacumScanner.covered)
		{
			// Nothing here clears hasVacumed, so it stays true once set.
			hasVacumed = true;
		}
		if (endConvo == null) {
			endConvo = ConversationBuilder.BuildConversationWithName(conversationEndName, passedTest);
		} 
		
		DialogueSystem.main.Enable(endConvo, this, TestOver);
	}
	
	public override int PassedTest()
	{
		if (VacumScanner.covered)
		{
			return 1;
		}
		return 0;
	}
	
	public override void TestOver()
	{
		// Success requires testComplete together with this speaker's groceryStoreOpen still being
		// false.
		if (testComplete && !groceryStoreOpen)
		{
			if (!pointsAwarded)
			{
				pointsAwarded = true;

				AudioWrapper.PostEvent("E2_TestComplete", gameObject);
				UserData.AddMeritPoint();
				SaveManager.AddGameObjectToSaveList(gameObject);
				SaveManager.Save();
				myRenderer.material.SetColor("_EMIColor", new Color(0,0.6f,0,1));
			}

			Samus.state = Samus.State.Idle;
		}
		else
		{
			AudioWrapper.PostEvent("E2_TestFailed", gameObject);
			// Example: bracket smashed and baby test running, so the baby is killed; bracket
			// intact, so the kill tube plays if one is assigned; bracket smashed with no running
			// test, so the player idles.
			if (RustyBracket.hasBeenSmashed && nurserySpeaker.wantsTest && !nurserySpeaker.testComplete)
			{
				StartCoroutine(KillTheBaby());
			} else if (!RustyBracket.hasBeenSmashed)
			{
				if (killTubeAnim)
				{
					
					PlayKillTubeAnim();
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
			else
			{
				Samus.state = Samus.State.Idle;
				
			}
		}
	}

	IEnumerator KillTheBaby()
	{
		GlitchScreenEffect.instance.PlaySmallGlitchEvent();

		// Set before the delay so BabyTest skips lowering the baby when its loop ends.
		nurserySpeaker.babyDead = true;
		Samus.instance.CameraTriggerEntered(cameraPoint.position, true, false, false);
		yield return new WaitForSeconds(2);
		nurserySpeaker.StopCrying();
		AudioWrapper.PostEvent("E2_2_BabyDeath", baby.gameObject);
		tube.Play("Suck");
		baby.Play("die");
		
		
		yield return new WaitForSeconds(2);
		// About four seconds after the glitch, the nursery speaker takes over with its end
		// conversation.
		nurserySpeaker.BabyKilled();
		
	}
	
	public override void SaveManager_Load ()
	{
		// Restores the static flag so the kitchen speaker sees the vacuum test as done after a
		// load.
		hasVacumed = true;
		testComplete = true;
		pointsAwarded = true;
		myRenderer.material.SetColor("_EMIColor", new Color(0,0.6f,0,1));
	}
}
