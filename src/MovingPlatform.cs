/*
 * Moves trans between point1 and point2 at 3 units per second. The component's enabled flag is the
 * run switch: Update moves the platform and disables itself on arrival. The control panel path
 * (Used, then PlayerArivedAtControlPanel) and PlayerArivedAtEndPanel pick the direction from where
 * trans sits. The CallElevator, RaiseElevator and LowerElevator messages set it directly.
 * activated blocks panel reuse during a trip, and skipEndSound mutes the stop sound once the end
 * panel is used.
 */
using UnityEngine;
using System.Collections;

public class MovingPlatform : MonoBehaviour {
	public Transform trans;
	public Transform point1;
	public Transform point2;
	public AudioSource audioSource;
	public AudioClip soundMove;
	public AudioClip soundStop;
	public bool movingToPoint2 = true;
	public bool activated;
    public NIS_ElevatorRealization nis;
    /// <summary>
    /// Set only by PlayerArivedAtEndPanel and never cleared in this class.
    /// </summary>
    private bool skipEndSound;
    private bool atPoint2;
    public void Used(){
		if(!activated){
			StartCoroutine( Samus.instance.WalkToTargetAndCallBack( transform.position, 0.4f, false , this , "PlayerArivedAtControlPanel" , null , null , false ));
		}else{
			OnScreenMessages.ShowText(Strings.alreadyEngaged);
		}
	}


	public IEnumerator PlayerArivedAtControlPanel(){
        activated = true;
        // Skips the button push when the card swipe animation is already playing, as on the end
        // panel.
        if(!Samus.instance.anim.IsPlaying("SwipeCardControlPanel"))
			Samus.instance.anim.Play("PushButton");
        AudioWrapper.PostEvent("Generic_PushButtonOnDelay" , this.gameObject );
        yield return new WaitForSeconds(.6f);
		AudioWrapper.PostEvent("Generic_PushButton" , this.gameObject );
		if( AudioWrapper.notUsingWwise ) {
			audio.Play();
		}
		yield return new WaitForSeconds(.4f);
		// With a linked NIS, it is told to take over; otherwise the player is idled here.
		if(nis){
			nis.SendMessage("TriggerEntered");
		}else{
			Samus.state = Samus.State.Idle;
			Samus.instance.anim.CrossFade("Idle");
		}
		yield return new WaitForSeconds(1.5f);
		enabled = true;
        StartElevatorMoveAudio();
		// At point2 the platform heads to point1, and at point1 it heads to point2. Between the
		// two ends the previous direction stays.
		if(trans.position == point2.position){
			movingToPoint2 = false;
		} if(trans.position == point1.position){
			movingToPoint2 = true;
		}
    }

	public void PlayerArivedAtEndPanel(){
		enabled = true;
        skipEndSound = true;

        StartElevatorMoveAudio();
		if(trans.position == point2.position){
			movingToPoint2 = false;
		} if(trans.position == point1.position){
			movingToPoint2 = true;
		}
    }

    void StartElevatorMoveAudio() {
        AudioWrapper.PostEvent("Area1_FreightElevatorStart", this.gameObject);
        if(AudioWrapper.notUsingWwise) {
            audioSource.clip = soundMove;
            audioSource.loop = true;
            audioSource.Play();
        }
    }
    void PlayElevatorStoppedAudio() {
        if(!skipEndSound) {
            AudioWrapper.PostEvent("Area1_FreightElevatorStop", this.gameObject);
            if(AudioWrapper.notUsingWwise) {
                audioSource.clip = soundStop;
                audioSource.loop = false;
                audioSource.Play();
            }
        }
    }
	void Update(){
		if(movingToPoint2){
			// MoveTowards lands exactly on the target, so the equality test ends the trip. Points
			// 6 units apart take two seconds.
			trans.position = Vector3.MoveTowards (trans.position , point2.position , Time.deltaTime * 3);
			AudioWrapper.UpdateObjectPosition( gameObject , transform );
            if(trans.position == point2.position) {
				enabled = false;
				activated = false;
                PlayElevatorStoppedAudio();
				atPoint2 = true;
            }
		}else{
			trans.position = Vector3.MoveTowards (trans.position , point1.position , Time.deltaTime * 3);
			AudioWrapper.UpdateObjectPosition( gameObject , transform );
			if(trans.position == point1.position){
				enabled = false;
				activated = false;
                PlayElevatorStoppedAudio();
				atPoint2 = false;
            }
		}
		
	}

	void CallElevator(){
		enabled = true;
		activated = true;
		movingToPoint2 =false;
        StartElevatorMoveAudio();
    }

	void RaiseElevator(){
		// Ignored while moving or when already resting at point2.
		if(!enabled && !atPoint2){
			enabled = true;
			activated = true;
			movingToPoint2 = true;
			StartElevatorMoveAudio();
		}
	}

	void LowerElevator(){
		// Acts only when resting exactly at point2. Unlike CallElevator it leaves activated false,
		// so Used still works during the descent.
		if(trans.position == point2.position){
			movingToPoint2 = false;
			enabled = true;
			activated = false;
			StartElevatorMoveAudio();
		}

	}
}
