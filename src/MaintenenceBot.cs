using UnityEngine;

/// <summary>
/// Maintenance bot that moves to each of its targets in turn and scans there for three seconds.
/// One shot makes it explode; onDeathDelegate then lets its spawner send a new one.
/// </summary>
public class MaintenenceBot : MonoBehaviour {

	public Delegates.VoidDelegate onDeathDelegate;
	public Transform[] targets;
	public Animation anim;
	public GameObject explosion;
	public float speed = 1f;

	int targetIndex;
	bool scanning;
	float scanTimer;

	/// <summary>
	/// targets is set by the spawner right after the bot is made, so it is read from Start on.
	/// </summary>
	void Start () {
		AudioWrapper.PostEvent("MBot_Idle", gameObject);
		anim.CrossFade("Move");
	}

	void Update () {
		if (!scanning) {
			transform.position = Vector3.MoveTowards(transform.position, targets[targetIndex].position, Time.deltaTime * speed);
			// MoveTowards lands exactly on the target, so the equality test ends the move.
			if (transform.position == targets[targetIndex].position) {
				scanning = true;
				scanTimer = Time.time;
				anim.CrossFade("Scan");
				AudioWrapper.PostEvent("MBot_StartScan", gameObject);
			}
		} else if (scanTimer + 3f < Time.time) {
			scanning = false;
			targetIndex = (targetIndex + 1) % targets.Length;
			anim.CrossFade("Move");
			AudioWrapper.PostEvent("MBot_StopScan", gameObject);
		}
	}

	/// <summary>
	/// The data argument is not read. The explosion sound goes on the explosion, since the bot is
	/// destroyed at the end of the frame, which also ends its idle and scan sounds.
	/// </summary>
	void BlasterHit (float[] data) {
		GameObject boom = Instantiate(explosion, transform.position, Quaternion.identity) as GameObject;
		AudioWrapper.PostEvent("Mbot_Explode", boom);
		if (onDeathDelegate != null) {
			onDeathDelegate();
		}
		Destroy(gameObject);
	}
}
