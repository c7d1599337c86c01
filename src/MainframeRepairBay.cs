/*
 * Walks the player into the repair bay and back out. Used asks Samus to walk to the bay point and
 * to call ArivedInFrontOfBay by name on arrival. That coroutine turns the player, slides them
 * along z to the inside point, turns them around and sends PlayerArivedInBay to the terminal.
 * WalkPlayerOut reverses the z slide, and MainframeTerminal waits for it to finish.
 */
using UnityEngine;
using System.Collections;


public class MainframeRepairBay : MonoBehaviour
{
	public Transform walkToPoint_RepairBay;
	public Transform walkToPoint_Inside;
	public MainframeTerminal terminal;

	private void Used ()
	{
		StartCoroutine(Samus.instance.WalkToTargetAndCallBack(walkToPoint_RepairBay.position, -0.01f, false, this, "ArivedInFrontOfBay", null, null, true));
	}
	private IEnumerator ArivedInFrontOfBay ()
	{
		Samus.instance.anim.Play("TurnCCW90");
		while (Samus.instance.anim.IsPlaying("TurnCCW90"))
		{
			yield return null;
		}
		Samus.instance.charTransform.eulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
		Samus.instance.anim.Play("Idle");
		Samus.instance.anim.CrossFade("Walk");
		Vector3 xTarget = Samus.instance.myTransform.position;
		// Only z changes, so x and y stay where the walk left the player; at 4 units per second, a
		// 2-unit depth takes half a second.
		while (xTarget.z != walkToPoint_Inside.position.z)
		{
			xTarget.z = Mathf.MoveTowards(xTarget.z, walkToPoint_Inside.position.z, Time.deltaTime * 4.0f);
			Samus.instance.myTransform.position = xTarget;
			yield return null;
		}
		Samus.instance.anim.Play("Turn180");
		yield return new WaitForSeconds(1.0f);
		terminal.SendMessage("PlayerArivedInBay");
	}

	public IEnumerator WalkPlayerOut ()
	{
		Samus.instance.charTransform.eulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
		Samus.instance.anim.Play("Idle");
		Samus.instance.anim.CrossFade("Walk");
		Vector3 xTarget = Samus.instance.myTransform.position;
		while (xTarget.z != walkToPoint_RepairBay.position.z)
		{
			// The player leaves at 1 unit per second, a quarter of the entry speed.
			xTarget.z = Mathf.MoveTowards(xTarget.z, walkToPoint_RepairBay.position.z, Time.deltaTime);
			Samus.instance.myTransform.position = xTarget;
			yield return null;
		}
	}

}
