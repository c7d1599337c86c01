/*
 * Runs a fish that leaps from the water again and again until it is shot, and restores that
 * outcome from a save. StartJumping starts JumpForBugs, which launches a new Jump coroutine on
 * each cycle while wasShot stays false. BlasterHit sets that flag and registers the object with
 * SaveManager. It then starts MoveToDeath and RotateToDeath to carry the bone to its resting pose.
 * SaveManager_Load snaps straight to that pose.
 */
using UnityEngine;
using System.Collections;

public class JumpingFish : SavableObject
{
	public Collider fishCollider;
	public Animation fishAnim;
	public Transform boneBase;
	public Transform deathTarget;
	private bool wasShot;
	public GameObject waterBlocker;
	public Animation debrisAnim;
	/// <summary>
	/// Local Euler angles of the dead pose; RotateToDeath and SaveManager_Load both use it, so they
	/// must agree.
	/// </summary>
	private Vector3 rotationTarget = new Vector3(20.56f, 15.68f, 353.68f);
	public MonoBehaviour flyScript;
	public Animation flyAnim;
	public GameObject jar;
	/// <summary>
	/// Counts Jump calls; a shot landing while this is 1, before the second jump starts, grants the
	/// InABarrel achievement.
	/// </summary>
	private int timesJumped;

	public void StartJumping ()
	{
		if (!wasShot)
		{
			UserData.hasSemiAuto = true;
			Debug.LogWarning("Setting semi auto from fish nis");
			StartCoroutine(JumpForBugs());
		}
	}

	private IEnumerator JumpForBugs ()
	{
		while (!wasShot)
		{
			StartCoroutine(Jump());
			// Both arguments are ints, so Unity's integer Random.Range excludes the upper bound
			// and the wait between jumps is 4 seconds.
			yield return new WaitForSeconds(Random.Range(4, 5));
		}
	}


	private IEnumerator Jump ()
	{
		timesJumped++;
		AudioWrapper.PostEvent("E2_5_FishJumpsOutOfWater", fishAnim.gameObject);
		fishAnim.Play("Jump");
		yield return new WaitForSeconds(0.7f);
		// The landing sound is skipped if the fish is shot in the 0.7 s after the jump starts;
		// BlasterHit then posts its own landing sound.
		if (!wasShot)
		{
			AudioWrapper.PostEvent("E2_5_FishLandsInWater", fishAnim.gameObject);
		}
	}

	private IEnumerator BlasterHit (float[] data)
	{
		// Once wasShot is set, later hits do nothing.
		if (!wasShot)
		{
			if (timesJumped == 1)
			{
				Achievements.GrantAchivement("InABarrel");
			}
			SaveManager.AddGameObjectToSaveList(gameObject);
			wasShot = true;
			AudioWrapper.PostEvent("E2_5_FishShot", fishAnim.gameObject);
			fishAnim.Play("Shot");
			Destroy(flyScript);
			flyAnim.CrossFade("Idle", 3.0f);
			debrisAnim.Play("Sink");
			StartCoroutine(MoveToDeath());
			StartCoroutine(RotateToDeath());
			Destroy(waterBlocker);
			yield return new WaitForSeconds(0.3f);
			AudioWrapper.PostEvent("E2_5_FishLandsInWater", fishAnim.gameObject);
			OnScreenMessages.ShowText(Strings.fishDeadCanGoInWater);
		}

	}

	private IEnumerator MoveToDeath ()
	{
		// Exact equality ends the loop because MoveTowards returns the target itself once within
		// one step; at 10 units per second, a 5-unit gap takes half a second.
		while (boneBase.position != deathTarget.position)
		{
			boneBase.position = Vector3.MoveTowards(boneBase.position, deathTarget.position, Time.deltaTime * 10.0f);
			yield return null;
		}
	}

	private IEnumerator RotateToDeath ()
	{
		while (boneBase.localEulerAngles != rotationTarget)
		{
			boneBase.localEulerAngles = Vector3.MoveTowards(boneBase.localEulerAngles, rotationTarget, Time.deltaTime * 5.0f);
			yield return null;
		}
		// The debris object stays for two seconds after the fish reaches its rest rotation.
		yield return new WaitForSeconds(2.0f);
		Destroy(debrisAnim.gameObject);
	}

	/// <summary>
	/// Sets the pose directly, removes the jar, debris and water blocker, then destroys this
	/// object.
	/// </summary>
	public override void SaveManager_Load ()
	{
		wasShot = true;
		fishAnim.Play("Shot");
		Destroy(jar);
		Destroy(debrisAnim.gameObject);
		Destroy(waterBlocker);
		boneBase.position = deathTarget.position;
		boneBase.localEulerAngles = rotationTarget;
		Destroy(gameObject);
	}

}
