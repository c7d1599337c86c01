/*
 * Drives a boss through a per-frame state machine. Update runs the handler for the current state,
 * and each handler moves on by setting state, resetting genericTimer and cross-fading an
 * animation. The boss waits until its renderer is visible, postures for two seconds, then randomly
 * ground-pounds, tail-whips or roars. Every attack ends in a roar, and each roar ends with a
 * two-second retreat if the boss was shot or a two-second advance otherwise, before it postures
 * again.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VirusBoss : MonoBehaviour {
	public State state;
	public enum State{
		Idle,
		Posturing,
		Roaring,
		GroundPounding,
		TailWipping,
		MovingForward,
		MovingBackward,
		FallingToDeath
	}
	public Renderer checkVisibilityRenderer;
	public ParticleSystem roarParticles;
	public GameObject roarHitTrigger;
	public Animation anim;
	public BossCelingDebris debrisScript;
	/// <summary>
	/// Time.time when the current state began; timed states compare it with Time.time.
	/// </summary>
	private float genericTimer;

	private float roarParticlesEmissionRate = 30;

	/// <summary>
	/// Set by BlasterHitViaPassScript and cleared only when Roaring reads it, so a hit landed in
	/// another state ends the next roar at once.
	/// </summary>
	private bool wasShot;

	private GameObject tailWipCollider;

	void Start(){
		roarParticles.emissionRate = 0;
		roarHitTrigger.SetActive(false);
	}

	void Update(){
		switch(state){
		case State.Idle:
			Idle();
			break;
			
		case State.Posturing:
			Posturing();
			break;

		case State.Roaring:
			Roaring();
			break;

		case State.TailWipping:
			TailWipping();
			break;

		case State.GroundPounding:
			GroundPounding();
			break;

		case State.MovingBackward:
			MovingBackward();
			break;

		case State.MovingForward:
			MovingForward();
			break;

		case State.FallingToDeath:
			FallingToDeath();
			break;
		}
	}

	void Idle(){
		if(checkVisibilityRenderer.isVisible){			
			genericTimer = Time.time;
			anim.CrossFade("Posturing");
			state = State.Posturing;
		}
	}

	void Posturing(){
		if((genericTimer + 2) < Time.time){
			// Integer Random.Range excludes the upper bound, so 0, 1 and 2 each come up about a
			// third of the time; 2 leads to a roar.
			int randomNumberValue = UnityEngine.Random.Range(0,3);
			if(randomNumberValue == 0){
				genericTimer = Time.time;
				anim.CrossFade("GroundShake");
				// The GroundPounding handler does nothing, so the coroutine ends this state itself
				// by calling TransferToRoar.
				StartCoroutine(GroundShake());
				state = State.GroundPounding;
			}else if(randomNumberValue == 1){
				anim.CrossFade("TailWip");
				state = State.TailWipping;
			}else{
				TransferToRoar();
			}
		}
	}

	void TransferToRoar(){
		genericTimer = Time.time;
		// The particles and the hit trigger go on together, and go off together at 1.5 s or when
		// the boss is shot.
		roarParticles.emissionRate = roarParticlesEmissionRate;
		roarHitTrigger.SetActive(true);
		int randomNumberForRoarAnimation = UnityEngine.Random.Range(0,3);
		if(randomNumberForRoarAnimation == 0){
			anim.CrossFade("RoarTop");
		}else if(randomNumberForRoarAnimation == 1){
			anim.CrossFade("RoarMiddle");
		}else{
			anim.CrossFade("RoarBottom");
		}
		state = State.Roaring;
	}

	void Roaring(){
		if(genericTimer + .25f < Time.time){
			// From 0.25 s onward the boss slides along its local -x at 2 units per second, about
			// 3.5 units over a full two-second roar.
			transform.Translate(new Vector3(-2 * Time.deltaTime, 0, 0));
		}

		if(genericTimer + 1.5f < Time.time && roarParticles.emissionRate != 0){
			roarParticles.emissionRate = 0;
			roarHitTrigger.SetActive(false);
		}
		if(wasShot){
			wasShot = false;
			roarParticles.emissionRate = 0;
			roarHitTrigger.SetActive(false);
			genericTimer = Time.time;
			anim.CrossFade("Idle");
			state = State.MovingBackward;
		}else{
			if((genericTimer + 2f) < Time.time){
				genericTimer = Time.time;
				anim.CrossFade("Idle");
				state = State.MovingForward;
			}
		}
	}

	void TailWipping(){
		if(anim["TailWip"].normalizedTime > .82f){
		}

		if(anim["TailWip"].normalizedTime > .875f){

		}
		if(!anim.IsPlaying("TailWip")){
			TransferToRoar();
		}
	}

	private void BlasterHitViaPassScript(float[] data){
		wasShot = true;
	}

	void GroundPounding(){

	}

	void MovingBackward(){
		// Moves along local +x for two seconds, about 4 units in all, then postures again;
		// MovingForward mirrors this along -x.
		if(genericTimer + 2 > Time.time){
			transform.Translate(new Vector3(2 * Time.deltaTime, 0, 0));
		}else{
			genericTimer = Time.time;
			anim.CrossFade("Posturing");
			state = State.Posturing;
		}
	}
	
	void MovingForward(){
		if(genericTimer + 2 > Time.time){
			transform.Translate(new Vector3(-2 * Time.deltaTime, 0, 0));
		}else{
			genericTimer = Time.time;
			anim.CrossFade("Posturing");
			state = State.Posturing;
		}
	}

	void FallingToDeath(){

	}

	/// <summary>
	/// Seven rounds of shake and debris, 0.3 s apart, take about 2.1 s before the roar.
	/// </summary>
	IEnumerator GroundShake(){
		CameraShake.instance.Shake(.5f,.015f);
		debrisScript.SpawnDebrisFromRandomPoint();
		yield return new WaitForSeconds(.3f);
		CameraShake.instance.Shake(.5f,.015f);
		debrisScript.SpawnDebrisFromRandomPoint();
		yield return new WaitForSeconds(.3f);
		CameraShake.instance.Shake(.5f,.015f);
		debrisScript.SpawnDebrisFromRandomPoint();
		yield return new WaitForSeconds(.3f);
		CameraShake.instance.Shake(.5f,.015f);
		debrisScript.SpawnDebrisFromRandomPoint();
		yield return new WaitForSeconds(.3f);
		CameraShake.instance.Shake(.5f,.015f);
		debrisScript.SpawnDebrisFromRandomPoint();
		yield return new WaitForSeconds(.3f);
		CameraShake.instance.Shake(.5f,.015f);
		debrisScript.SpawnDebrisFromRandomPoint();
		yield return new WaitForSeconds(.3f);
		CameraShake.instance.Shake(.5f,.015f);
		debrisScript.SpawnDebrisFromRandomPoint();
		yield return new WaitForSeconds(.3f);
		TransferToRoar();
	}

	//Called from a trigger
	public void FallToDeath(){
		// With kinematic off and gravity on, physics drops the boss; the FallingToDeath handler
		// does nothing each frame.
		genericTimer = Time.time;
		rigidbody.isKinematic = false;
		rigidbody.useGravity = true;
		state = State.FallingToDeath;
		StartCoroutine(EndNIS());
	}

	IEnumerator EndNIS(){
		Samus.instance.transferToNIS = true;
		// Polls each frame until the player reaches the NIS state, then after a second plays
		// UseWiFi. It freezes the animation at its halfway point by setting speed to zero and
		// jacks out 0.2 s later.
		while(Samus.state != Samus.State.NIS){
			yield return null;
		}
		yield return new WaitForSeconds(1f);
		Samus.instance.anim.Play("UseWiFi");
		while(Samus.instance.anim["UseWiFi"].normalizedTime < .5f){
			yield return null;
		}
		Samus.instance.anim["UseWiFi"].speed = 0;
		yield return new WaitForSeconds(.2f);
		Ascii.instance.JackOutFromScript();
	}
}
