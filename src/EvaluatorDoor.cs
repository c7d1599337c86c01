/*
 * Opens the evaluator door after a card swipe. It waits for the swipe animation, then fades the
 * evaluator overlay through its material's _trans value and drops the door camera. It also plays
 * the door animation and registers the object for saving. SaveManager_Load jumps straight to the
 * opened state.
 */
using UnityEngine;
using System.Collections;

public class EvaluatorDoor : InteractiveObject {
	public Animation door;
	public GameObject doorCam;
	public AudioSource doorSound;
	public GameObject card;
	public Renderer evaluatorFader;
	public override IEnumerator Interact ()
	{
		card.SetActive(true);

		Samus.instance.anim.Play( "SwipeCardControlPanel");

		AudioWrapper.PostEvent( "Generic_SwipeKeyCard" , gameObject );
		if( AudioWrapper.notUsingWwise ) {
			audio.Play();
		}
		while(Samus.instance.anim.IsPlaying("SwipeCardControlPanel")){
			yield return null;
		}
		// Started without waiting, so the overlay fade runs alongside the door opening.
		StartCoroutine( FadeIn() );
		card.SetActive(false);
		Destroy( doorCam);
		Samus.instance.CameraTriggerExited();
		AudioWrapper.PostEvent( "Area1_EvaluatorDoorOpen" , door.gameObject );
		if( AudioWrapper.notUsingWwise ) {
			doorSound.Play();
		}
		door.Play();
		SaveManager.AddGameObjectToSaveList(gameObject);
	}
	IEnumerator FadeIn(){
		Material mat = evaluatorFader.material;
		float x = mat.GetFloat("_trans");
		// _trans falls by 1 per second, so a start value of 1 reaches 0 in about one second. The
		// final SetFloat pins it at exactly 0 before the overlay is destroyed.
		while(x != 0){
			x = Mathf.MoveTowards(x , 0 , Time.deltaTime * 1);
			mat.SetFloat("_trans" , x);
			yield return null;
		}
		mat.SetFloat("_trans" , 0);
		Destroy( evaluatorFader.gameObject);
	}
	public override void SaveManager_Load ()
	{
		Destroy( doorCam);
		door.Play();
		Destroy(gameObject);
		Destroy(evaluatorFader.gameObject);
    }
}
