/*
 * Plays the card swipe at the end elevator, sets the linked platform moving and consumes the
 * security card. It then runs a closing sequence: a droid appears, an achievement is granted,
 * screen and audio fade out, and Level2 loads.
 */
using UnityEngine;
using System.Collections;

public class EndElevator : InteractiveObject {
	public MovingPlatform movingPlatform;
	public GameObject card;
	public GameObject droid;
	public override IEnumerator Interact ()
	{
		card.SetActive(true);

		Samus.instance.anim.Play( "SwipeCardControlPanel");

		AudioWrapper.PostEvent( "Generic_SwipeKeyCard" , gameObject );
		yield return new WaitForSeconds(2);
	
		movingPlatform.PlayerArivedAtEndPanel();
		Inventory.Remove( "SecurityCardMap1" );
		PlayerCameraController.instance.enabled = false;

		while(Samus.instance.anim.IsPlaying("SwipeCardControlPanel")){
			yield return null;
		}
		card.SetActive(false);
		yield return new WaitForSeconds(4);
		droid.SetActive(true);
		AudioWrapper.PostEvent( "Area1_DroidStalk_End" , droid );
		droid.animation.Play();
		yield return new WaitForSeconds(3);
		Achievements.GrantAchivement( "Allegory" );

        AudioWrapper.PostEvent("FadeOutLevel1", gameObject);
        FadeInOut.instance.FadeOut(2);
        // Volume falls by 0.5 per second, so from full volume 1 the loop takes about two seconds,
        // matching the two-second screen fade. It exits only when the volume reaches exactly 0.
        while (AudioListener.volume != 0) {
            AudioListener.volume = Mathf.MoveTowards(AudioListener.volume, 0, Time.deltaTime * 0.5f);
            yield return null;
        }
        Samus.wakingUp = true;
		LoadingScreen.LoadLevel("Level2");
	}
}
