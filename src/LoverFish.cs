/*
 * Moves a fish that chases the player's x position at a fixed height once TriggerEntered sets
 * isInLove, and that sinks toward the ground when WaterIsDraining is called. Update picks the
 * behaviour from these flags. A flounder lasting over 15 seconds, or a blaster hit, calls Die,
 * which disables the component so Update stops.
 */
using UnityEngine;


public class LoverFish : MonoBehaviour
{
	public bool sceneHasWater;
	public bool isInLove;
	public bool floundering;
	public bool dead;
	private float yPos;
	private float flounderTime;
	private float groundPosition = -9.666307f;

	public void WaterIsDraining ()
	{
		collider.enabled = true;
		floundering = true;
		animation.CrossFade("Flounder");
		yPos = transform.position.y;
		flounderTime = Time.time;
	}

	void Update ()
	{
		Vector3 xTarget = Samus.instance.myTransform.position;
		xTarget.y = -9.192154f;
		if (isInLove && !floundering)
		{
			transform.position = Vector3.MoveTowards(transform.position, xTarget, Time.deltaTime * 30.0f);
		}
		else if (floundering && !dead)
		{
			yPos = Mathf.MoveTowards(yPos, groundPosition, Time.deltaTime);
			// The fish sinks at 1 unit per second, and its z is forced to 0.
			transform.position = new Vector3(transform.position.x, yPos, 0.0f);
			if (flounderTime + 15.0f < Time.time)
			{
				Die();
			}
		}
	}

	public void TriggerEntered ()
	{
		animation.Play("Circle");
		isInLove = true;
	}

	private void BlasterHit ()
	{
		Achievements.GrantAchivement("Divorce");
		Die();
	}

	private void Die ()
	{
		collider.enabled = false;
		animation.CrossFade("FlounderShot");
		dead = true;
		enabled = false;
	}
}
