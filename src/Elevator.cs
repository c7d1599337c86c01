/*
 * Scripts an elevator ride. GetIntoElevator walks the player to the car, and ArivedAtElevator then
 * turns them, walks them in, closes the doors, carries them with the car, opens the far doors,
 * walks them out and turns them to the set facing. atEnd is read when the ride starts and flipped
 * at its end, so rides alternate between startPosition and endPosition. StartEvent runs once the
 * destination is chosen, and EndEvent runs after the exit doors close; subclasses override these
 * two hooks.
 */
using UnityEngine;
using System.Collections;

public class Elevator : SavableObject 
{
	public float speed = 3f;
	public Transform elevator;
	public Transform startPosition;
	public Transform endPosition;
	public Transform standPosition;
	private Vector3 targetPosition;
	public bool shouldFaceLeft = true;
	public bool shouldSave = true;
	public GameObject meshes;
	public GameObject[] playerMeshs;
	public bool shouldDisableMesh = false;
	public Animation doors;
	public Animation exitDoors;

	public bool atEnd = false;
	
	public GameObject[] stuffToEnable;
	public GameObject[] stuffToDestroy;
	public GameObject[] stuffToDisableFirst;
	public GameObject[] stuffToEnableAfter;
	public GameObject[] startPointVis;
	public GameObject[] endPointVis;
	
	private bool leftSide;
	
	
	/// <summary>
	/// Jumps the car to an end with no ride and keeps atEnd in step, so the next ride heads the
	/// other way.
	/// </summary>
	public void PopToTop() {
		atEnd = true;
		elevator.position = endPosition.position;
	}
	
	public void PopToBottom() {
		atEnd = false;
		elevator.position = startPosition.position;
	}
	
	
	/// <summary>
	/// left only picks the turn clip played on arrival. The walk routine receives this component
	/// and the name ArivedAtElevator, which nothing in this class calls directly.
	/// </summary>
	public void GetIntoElevator(bool left) {
		leftSide = left;
		StartCoroutine(Samus.instance.WalkToTargetAndCallBack(transform.position, 0.3f, false, this, "ArivedAtElevator", null, null, true));
	}
	
	private IEnumerator ArivedAtElevator() {
		foreach (GameObject g in stuffToDisableFirst) {
			g.SetActive(false);
		}
		
		
		// atEnd still names where the car sits, so the target is the other end. From the bottom,
		// the car heads to endPosition and the end-point visuals appear.
		if (atEnd) {
			targetPosition = startPosition.position;
			foreach (GameObject g in startPointVis)
				g.SetActive(true);
		}
		else {
			targetPosition = endPosition.position;
			foreach (GameObject g in endPointVis)
				g.SetActive(true);
		}
		StartEvent();
		string animName = "TurnCW90";
		if (leftSide)
			animName = "TurnCCW90";
		
		Samus.instance.anim.Play(animName);
		
		while (Samus.instance.anim.IsPlaying(animName)) {
			
			yield return null;
		}
		
		Samus.instance.anim.Play("Idle");
		Samus.instance.charTransform.eulerAngles = new Vector3(0, 0, 0);
		
		Samus.instance.anim.CrossFade("Walk");
		Samus.instance.footstep = 1;
		// MoveTowards lands exactly on its target once it is within one step, so the exact z
		// comparison ends. At speed 3 and 0.02 s frames, the player moves 0.06 units per frame.
		while (Samus.instance.transform.position.z != standPosition.position.z) {
			Samus.instance.transform.position = Vector3.MoveTowards(Samus.instance.transform.position, standPosition.position, Time.deltaTime * speed);
			Samus.instance.PlayWalkFootsteps();
			yield return null;
		}
		
		Samus.instance.anim.CrossFade("Turn180");
		while (Samus.instance.anim.IsPlaying("Turn180")) {
			yield return null;
		}
		
		Samus.instance.charTransform.eulerAngles = new Vector3(0, 180, 0);
		Samus.instance.anim.Play("Idle");
		
		// Layering players
		
		foreach (GameObject g in playerMeshs) {
			g.layer = 11;
		}
		
		// From the bottom, the player boards through doors and leaves through exitDoors; from the
		// top, the two swap roles.
		if (!atEnd) {
			doors.Play("lower");
			AudioWrapper.PostEvent("E2_HeavyElevatorDoorsClose", doors.gameObject);
		} else {
			exitDoors.Play("lower");
			AudioWrapper.PostEvent("E2_HeavyElevatorDoorsClose", exitDoors.gameObject);
		}
		
		
		
		
		yield return new WaitForSeconds(0.5f);
		
		// Parenting lets the player ride along while only the car itself is moved.
		Samus.instance.transform.parent = elevator;
		AudioWrapper.PostEvent("E2_HeavyElevatorStart", elevator.gameObject);
		float t = 0;
		while (elevator.position != targetPosition) {
			elevator.position = Vector3.MoveTowards(elevator.position, targetPosition, Time.deltaTime * speed);
			AudioWrapper.UpdateObjectPosition(elevator.gameObject, elevator);
			t += Time.deltaTime;
			
			// t counts ride time. The facing flag is set after 1.5 s and the meshes may be hidden
			// after 2 s, so shorter rides skip these steps.
			if (t > 1.5f) {
				if (shouldFaceLeft)
					Samus.facingLeft = true;
				else
					Samus.facingLeft = false;
			}
			
			if (t > 2) {
				if (meshes.activeInHierarchy && shouldDisableMesh)
					meshes.SetActive(false);
			}
					
			yield return null;
		}
		
		AudioWrapper.PostEvent("E2_HeavyElevatorStop", elevator.gameObject);
		
		if (!Samus.facingLeft)
			Debug.Log("Samus is not facing left");
		
		
		Samus.instance.transform.parent = null;
		
		if (!atEnd) {
			exitDoors.Play("raise");
			AudioWrapper.PostEvent("E2_HeavyElevatorDoorsOpen", exitDoors.gameObject);
		} else {
			doors.Play("raise");
			AudioWrapper.PostEvent("E2_HeavyElevatorDoorsOpen", doors.gameObject);
		}

		
		yield return new WaitForSeconds(0.5f);
		//layering samus
		foreach (GameObject g in playerMeshs) {
			g.layer = 8;
		}
		
		Samus.instance.anim.CrossFade("Walk");
		
		if (!Samus.facingLeft)
			Debug.Log("Samus is not facing left");
		
		Samus.instance.footstep = 1;
		Vector3 targetPos = new Vector3(Samus.instance.transform.position.x, Samus.instance.transform.position.y, 0);
		while (Samus.instance.transform.position.z != 0) {
			Samus.instance.transform.position = Vector3.MoveTowards(Samus.instance.transform.position, targetPos, Time.deltaTime * speed);
			Samus.instance.PlayWalkFootsteps();
			yield return null;
		}
		

		
		
		if (shouldFaceLeft) {
			Samus.facingLeft = true;
			Samus.instance.anim.CrossFade("TurnCW90");
			while (Samus.instance.anim.IsPlaying("TurnCW90")) {
				yield return null;
			}
			Samus.instance.charTransform.eulerAngles = new Vector3(0, -90, 0);
		} else {
			Samus.facingLeft = false;
			Samus.instance.anim.CrossFade("TurnCCW90");
			while (Samus.instance.anim.IsPlaying("TurnCCW90")) {
				yield return null;
			}
			Samus.instance.charTransform.eulerAngles = new Vector3(0, 90, 0);
		}
		
		Samus.instance.anim.Play("Idle");
				
		if (!atEnd) {
			exitDoors.Play("lower");
			AudioWrapper.PostEvent("E2_HeavyElevatorDoorsClose", exitDoors.gameObject);
		} else {
			doors.Play("lower");
			AudioWrapper.PostEvent("E2_HeavyElevatorDoorsClose", doors.gameObject);
		}
		
		EndEvent();
		
		if (!atEnd) {
			
			atEnd = true;
		}
		else {
		
			atEnd = false;
		}
		
		foreach (GameObject g in stuffToEnableAfter)
			g.SetActive(true);
		
		// atEnd now names the arrival end, so this hides the visuals of the end just left. The
		// visuals shown for the destination stay on.
		if (atEnd) {
			foreach (GameObject g in startPointVis)
				g.SetActive(false);
		}
		else {
			foreach (GameObject g in endPointVis)
				g.SetActive(false);
		}
		
		if (shouldSave) {

			SaveManager.Save();
		}

		
	}
	
	/// <summary>
	/// Returns control by clearing the cutscene flag and setting Idle. The array is then emptied,
	/// so later rides destroy nothing.
	/// </summary>
	public virtual void EndEvent() {
		
		Samus.instance.transferToNIS = false;
		Samus.state = Samus.State.Idle;
		if (stuffToDestroy.Length > 0) {
			foreach (GameObject g in stuffToDestroy) {
				Destroy(g);
			}
		}
		stuffToDestroy = new GameObject[0];
	}
	
	/// <summary>
	/// Enables stuffToEnable on the first ride only, because the array is emptied afterward.
	/// </summary>
	public virtual void StartEvent() {
		if (stuffToEnable.Length > 0) {
			foreach (GameObject g in stuffToEnable) {
				g.SetActive(true);
			}
		}
		stuffToEnable = new GameObject[0];
	}
	
}
