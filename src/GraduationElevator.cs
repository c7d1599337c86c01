/*
 * Drives a scripted elevator ride as one coroutine. The player walks to the elevator, steps onto a
 * stand point and pushes the button. The player then rides to endPosition while parented to the
 * elevator, walks off to z = 0 and turns. Subclasses hook in through StartEvent, which runs when
 * the ride begins, and EndEvent, which runs last. The base EndEvent hands control back by clearing
 * transferToNIS and setting the idle state.
 */
using UnityEngine;
using System.Collections;

public class GraduationElevator : MonoBehaviour
{
	public bool clearInventory;
	
	public float speed = 3;
	public int elevatorNumber = 1;
	
	public bool shouldFaceLeft = true;
	
	public Transform elevator;
	public Transform startPosition;
	public Transform endPosition;
	public Transform standPosition;
	public Animation door;
	public GameObject meshes;
	public Animation crate;
	
	public GameObject[] playerMeshs;
	
	public bool shouldDisableMesh;
	
	void Talk()
	{	
		OnScreenMessages.ShowText(Strings.iCant);
	}
	
	void WiFi()
	{	
		OnScreenMessages.ShowText (Strings.iCantInterface);
	}		
	
	public virtual void Used()
	{
		// Names ArivedAtElevator as the callback for the walk to this object's position.
		StartCoroutine(Samus.instance.WalkToTargetAndCallBack(transform.position,.3f,false,this,"ArivedAtElevator"));
	}
	
	IEnumerator ArivedAtElevator()
	{
		StartEvent();
		
		Samus.instance.anim.Play("TurnCW90");
		while (Samus.instance.anim.IsPlaying("TurnCW90")){yield return null;}
		
		Samus.instance.anim.Play("Idle");
		Samus.instance.charTransform.eulerAngles = new Vector3(0,0,0);
		
		
		Samus.instance.anim.CrossFade("Walk");
		 
			// The loop ends on an exact z match, which MoveTowards reaches because it lands
			// exactly on its target; x and y are moved toward the stand point too.
			while (Samus.instance.transform.position.z != standPosition.position.z)
			{
				Samus.instance.transform.position = Vector3.MoveTowards (Samus.instance.transform.position,
					standPosition.transform.position, Time.deltaTime * speed);
				
				yield return null;
			}
		
		Samus.instance.anim.CrossFade("TurnCCW90");
		while (Samus.instance.anim.IsPlaying("TurnCCW90")){yield return null;}
		Samus.instance.charTransform.eulerAngles = new Vector3(0,-90,0);
		Samus.instance.anim.Play("Idle");
		Samus.instance.anim.Play("PushButton");
		AudioWrapper.PostEvent("Generic_PushButtonOnDelay",gameObject);
		
		// Player meshes go to layer 11 for the ride and back to layer 8 once it stops.
		foreach (GameObject g in playerMeshs)
			g.layer = 11;
		
		if (door)
		{
			yield return new WaitForSeconds(1.0f);
			AudioWrapper.PostEvent("E2_HeavyElevatorDoorsClose",door.gameObject);
			door.Play("lower");
		}
		
		yield return new WaitForSeconds(1.0f);
		
		// Parenting makes the player move along with the elevator transform.
		Samus.instance.transform.parent = elevator;
		AudioWrapper.PostEvent("E2_HeavyElevatorStart",elevator.gameObject);

		float meshTimer = 0;
		// At speed 3 and 60 frames per second the elevator moves 0.05 units per frame. After 2
		// seconds of travel the meshes are hidden if shouldDisableMesh is set.
		while (elevator.position != endPosition.position)
		{
			elevator.position = Vector3.MoveTowards (elevator.position, endPosition.position, Time.deltaTime * speed);
			
			meshTimer += Time.deltaTime;
			
			if (meshTimer > 2 && shouldDisableMesh && meshes.activeInHierarchy)
			{
				meshes.SetActive(false);
			}
				
			yield return null;
		}
		
		Samus.instance.transform.parent = null;
		
		AudioWrapper.PostEvent("E2_HeavyElevatorStop",elevator.gameObject);
		
		Samus.instance.anim.CrossFade("TurnCCW90");
		while (Samus.instance.anim.IsPlaying("TurnCCW90")){yield return null;}
		Samus.instance.charTransform.eulerAngles = new Vector3(0,180,0);
		
		if (crate)
		{
			AudioWrapper.PostEvent("E2_2_BoxEntry",crate.gameObject);
			crate.Play();
		}
		
		foreach (GameObject g in playerMeshs)
			g.layer = 8;
		
		Samus.instance.anim.CrossFade("Walk");
		
		// Keeps x and y, so the walk off goes straight back to z = 0.
		Vector3 targetPos = new Vector3 (Samus.instance.transform.position.x, Samus.instance.transform.position.y,0);
		while (Samus.instance.transform.position.z != 0)
		{			
			Samus.instance.transform.position = Vector3.MoveTowards (Samus.instance.transform.position,
				targetPos, Time.deltaTime * speed);
			
			yield return null;
		}
		
		if (shouldFaceLeft) {
			Samus.instance.anim.CrossFade ("TurnCW90");
			while (Samus.instance.anim.IsPlaying("TurnCW90")) {
				yield return null;
			}
			Samus.instance.charTransform.eulerAngles = new Vector3 (0, 180, 0);
		}
		else
		{
			Samus.instance.anim.CrossFade ("TurnCCW90");
			while (Samus.instance.anim.IsPlaying("TurnCCW90")) {
				yield return null;
			}
			Samus.instance.charTransform.eulerAngles = new Vector3 (0, 180, 0);
		}
		if (clearInventory) {
			Inventory.Clear ();
		}
		EndEvent();
	}
	
	public virtual void EndEvent()
	{
		Samus.instance.transferToNIS = false;
		Samus.state = Samus.State.Idle;
	}
	
	public virtual void StartEvent()
	{
		
	}
	
}
