/*
 * Moves the player up or down a staircase as a scripted sequence. Trigger colliders at the bottom
 * and top show a tutorial prompt when the player enters. While the player stays inside and pushes
 * the stick far enough up or down, a climb coroutine locks the player in the NIS state and moves
 * them through the waypoints in order. The climbing flag stops a second climb from starting
 * midway, and both climbs end in Idle facing right.
 */
using UnityEngine;
using System.Collections;

public class DomesticStairCilmber : MonoBehaviour {
	
	public AnimationClip stairClimbAnim;
	public AnimationClip stairClimbDownAnim;
	
	public ColliderWithDelegates bottomCollider;
	public ColliderWithDelegates topCollider;
	
	public Transform bottomPoint;
	public Transform midPoint;
	public Transform midPointDown;
	public Transform topBackPoint;
	public Transform topPoint;
	
	public GameObject mesh, mesh2;
	
	private bool climbing = false;
	
	private void Start () 
	{
		bottomCollider.Enter += BottomEnter;
		bottomCollider.Exit += BottomExit;
		bottomCollider.Stay += BottomStay;
		
		topCollider.Enter += TopEnter;
		topCollider.Exit += TopExit;
		topCollider.Stay += TopStay;
	}
	
	/// <summary>
	/// Shared by both triggers, so only one prompt shows at a time; leaving either trigger clears
	/// it.
	/// </summary>
	private bool triggered = false;
	
	private void BottomEnter (Collider other) 
	{
		if(other.gameObject.tag == "PlayerController" && climbing == false && triggered == false && !climbing)
		{
			triggered = true;
			TutorialMessages.DisplayMessage(Strings.UseStairsUp, null, true);
		}
	}
	
	private void BottomExit (Collider other)
	{
		if(other.gameObject.tag == "PlayerController")
		{
			TutorialMessages.Disable();
			triggered = false;
		}
	}
	
	private void BottomStay (Collider other) 
	{
		// Checked every frame the player is inside: the game must be unpaused (timeScale exactly
		// 1), the player grounded and outside NIS, and vertical input above 0.75.
		if(climbing == false && Samus.state != Samus.State.NIS && Time.timeScale == 1 && other.gameObject.tag == "PlayerController" && Inputs.GetAxisVertical() > 0.75f && Samus.state != Samus.State.Airborne)
		{
			climbing = true;
			TutorialMessages.Disable();
			StartCoroutine(ClimbSteps());
		}
	}
	
	private void TopEnter (Collider other) 
	{
		if(other.gameObject.tag == "PlayerController" && climbing == false && triggered == false)
		{
			triggered = true;
			TutorialMessages.DisplayMessage(Strings.UseStairsDown, null, true);
		}
	}
	
	private void TopExit (Collider other)
	{
		if(other.gameObject.tag == "PlayerController")
		{
			TutorialMessages.Disable();
			triggered = false;
		}
	}
	
	private void TopStay (Collider other) 
	{
		if(climbing == false && Samus.state != Samus.State.NIS && Time.timeScale == 1 && other.gameObject.tag == "PlayerController" && Inputs.GetAxisVertical() < -0.75f && Samus.state != Samus.State.Airborne)
		{
			climbing = true;
			TutorialMessages.Disable();
			StartCoroutine(ClimbDownSteps());
		}
	}
	
	IEnumerator ClimbSteps () 
	{
		Samus.state = Samus.State.NIS;
		Samus.instance.HolsterWeaponSimple();
		Samus player = Samus.instance;
		Transform trans = player.transform;
		Transform rot = player.charTransform;
		
		player.currentSpeed = 0;
		rot.eulerAngles = new Vector3(0, 0, 0);
		
		// The clip is added under a fixed name so the footstep coroutine can follow it by that
		// name; this climb removes it again at the end.
		player.anim.AddClip(stairClimbAnim, "climbStairs");
		player.anim.CrossFade("climbStairs");
		StartCoroutine(PlayUpStairsFootsteps());
		mesh.layer = 11;
		mesh2.layer = 11;

		// Vector3.MoveTowards lands exactly on the target when it is within one step, so the exact
		// != test ends. At 3.2 units/s and a 0.02 s frame, each step is 0.064 units.
		while (trans.position != midPoint.position)
		{
			trans.position = Vector3.MoveTowards(trans.position, midPoint.position, Time.deltaTime * 3.2f);
			yield return null;
		}
		
		// Each turn coroutine rotates a further 90 degrees from the yaw it reads when it starts,
		// and runs alongside the movement.
		StartCoroutine(TurnToTheLeft());
		while (trans.position != topBackPoint.position)
		{
			trans.position = Vector3.MoveTowards(trans.position, topBackPoint.position, Time.deltaTime * 5f);
			yield return null;
		}
		
		player.anim.CrossFade("Walk");
		StartCoroutine(TurnToTheLeft());
		while (trans.position != topPoint.position)
		{
			trans.position = Vector3.MoveTowards(trans.position, topPoint.position, Time.deltaTime * 4f);
			Samus.instance.PlayWalkFootsteps();
			yield return null;
		}
		// Whatever the turns left behind, the final yaw is set to 90 so the player faces right.
		Samus.facingLeft = false;
		rot.eulerAngles = new Vector3(0, 90, 0);
		
		mesh.layer = 8;
		mesh2.layer = 11;
		
		player.anim.CrossFade("Idle");
		player.anim.RemoveClip("climbStairs");
		Samus.state = Samus.State.Idle;
		climbing = false;
	}
	
	IEnumerator TurnToTheLeft () 
	{
		float origin = Samus.instance.charTransform.eulerAngles.y;
		float i = 0;
		while (i != -90)
		{
			// At 600 degrees per second the 90-degree turn takes 0.15 s: for example, 12 degrees
			// per frame at 0.02 s, or about 8 frames.
			i = Mathf.MoveTowards(i, -90, Time.deltaTime * 600);
			Samus.instance.charTransform.eulerAngles = new Vector3(0 , origin + i , 0);
			yield return null;
		}
	}
	
	IEnumerator TurnToTheRight () 
	{
		float origin = Samus.instance.charTransform.eulerAngles.y;
		float i = 0;
		while (i != 90)
		{
			i = Mathf.MoveTowards(i, 90, Time.deltaTime * 600);
			Samus.instance.charTransform.eulerAngles = new Vector3(0 , origin + i , 0);
			yield return null;
		}
	}
	
	IEnumerator ClimbDownSteps () 
	{
		Samus.state = Samus.State.NIS;
		Samus player = Samus.instance;
		Transform trans = player.transform;
		Transform rot = player.charTransform;
		
		player.currentSpeed = 0;
		rot.eulerAngles = new Vector3(0, 0, 0);
		
		player.anim.AddClip(stairClimbDownAnim, "climbStairs");
		player.anim.CrossFade("Walk");

		mesh.layer = 11;
		mesh2.layer = 11;
		
		// Going down starts with a walk back to topBackPoint before the stair clip plays, the
		// reverse of the order used going up.
		while (trans.position != topBackPoint.position)
		{
			trans.position = Vector3.MoveTowards(trans.position, topBackPoint.position, Time.deltaTime * 4f);
			Samus.instance.PlayWalkFootsteps();
			yield return null;
		}

		player.anim.CrossFade("climbStairs");
		StartCoroutine(PlayDownStairsFootsteps());
		StartCoroutine(TurnToTheRight());
		while (trans.position != midPointDown.position)
		{
			trans.position = Vector3.MoveTowards(trans.position, midPointDown.position, Time.deltaTime * 5f);
			yield return null;
		}
		
		StartCoroutine(TurnToTheRight());
		while (trans.position != bottomPoint.position)
		{
			trans.position = Vector3.MoveTowards(trans.position, bottomPoint.position, Time.deltaTime * 2.9f);
			yield return null;
		}
		
		mesh.layer = 8;
		mesh2.layer = 8;
		
		Samus.facingLeft = false;
		rot.eulerAngles = new Vector3(0, 90, 0);
		
		player.anim.CrossFade("Idle");
		Samus.state = Samus.State.Idle;
		climbing = false;
	}
	
	IEnumerator PlayUpStairsFootsteps ()
	{
		int footstep = 1;
		while(Samus.instance.anim.IsPlaying("climbStairs"))
		{
			// The fractional part of normalizedTime gives the position within the current loop of
			// the clip; for example, 2.3 gives 0.3.
			float absJog = Mathf.Abs(Samus.instance.anim["climbStairs"].normalizedTime % 1);
			if (absJog < 0) absJog += 1;
			// A two-state toggle that gives two footsteps per loop. State 1 fires once the phase
			// is between 0.22 and 0.7, and state 2 fires once it passes 0.7. Phases 0.3, 0.8 and
			// 0.25 therefore give three steps in a row.
			if(footstep == 1)
			{
				if(absJog > 0.22f && absJog < 0.7f)
				{
					AudioWrapper.PostEvent("Player_Footstep", Samus.instance.footStepSource);
					footstep = 2;
				}
			}
			else
			{
				if(absJog > 0.7f)
				{
					AudioWrapper.PostEvent("Player_Footstep", Samus.instance.footStepSource);
					footstep = 1;
				}
			}			
			yield return null;
		}
	}
	
	IEnumerator PlayDownStairsFootsteps ()
	{
		int footstep = 1;
		while(Samus.instance.anim.IsPlaying("climbStairs"))
		{
			// Uses the same phase test as the climb up, so steps land at the same points of the
			// down clip.
			float absJog = Mathf.Abs(Samus.instance.anim["climbStairs"].normalizedTime % 1);
			if (absJog < 0) absJog += 1;
			if(footstep == 1)
			{
				if(absJog > 0.22f && absJog < 0.7f)
				{
					AudioWrapper.PostEvent("Player_Footstep", Samus.instance.footStepSource);
					footstep = 2;
				}
			}
			else
			{
				if(absJog > 0.7f)
				{
					AudioWrapper.PostEvent("Player_Footstep", Samus.instance.footStepSource);
					footstep = 1;
				}
			}			
			yield return null;
		}
	}
}
