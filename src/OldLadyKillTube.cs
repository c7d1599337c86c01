/*
 * Moves a tube sideways after Samus and back again. BeginTest or TestFailed turns Update on to
 * track Samus along x. Once following stops, Update returns the tube to its start and disables
 * itself. Smash sets broken, which stops all further movement, and TestFailed also pulses the
 * material's _Modulator.
 */
using UnityEngine;
using System.Collections;

public class OldLadyKillTube : MonoBehaviour {
	
	public Renderer myRen;
	private Material myMat;
	private bool followingPlayer;
	private Vector3 targetPosition;
	private Vector3 startPosition;
	private bool broken;
	
	// Use this for initialization
	void Awake () {
		myMat = myRen.material;
		targetPosition = transform.position;
		startPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if (!broken){
			if (followingPlayer){
				// Only x follows Samus, clamped to 59.91471 to 77.23057, while y and z keep the
				// start values captured in Awake. The tube moves at 4 units per second.
				targetPosition.x = Mathf.Clamp(Samus.instance.myTransform.position.x, 59.91471f, 77.23057f);
				transform.position = Vector3.MoveTowards(transform.position, targetPosition, Time.deltaTime*4);
			} else {
				transform.position = Vector3.MoveTowards(transform.position, startPosition, Time.deltaTime*4);
				if (transform.position == startPosition){
					enabled = false;
				}
			}
		} else {
			enabled = false;
		}
	}
	
	public void BeginTest(){
		enabled = true;
		followingPlayer = true;
	}
	
	public void TestFailed(){
		StartCoroutine(AttemptToSuck());
		StartCoroutine(KillTubeGlow());
	}
	
	public void Smash(){
		broken = true;
	}
	
	public void TryToKillPlayer(){
		AudioWrapper.PostEvent("E2_KillTube", this.gameObject);
		animation.Play();
	}
	
	IEnumerator AttemptToSuck(){
		// Follows Samus only while the tube's own animation plays, then leaves Update to carry it
		// back to the start.
		enabled = true;
		followingPlayer = true;
		AudioWrapper.PostEvent("E2_KillTube", this.gameObject);
		animation.Play();
		while (animation.isPlaying){
			yield return null;
		}
		followingPlayer = false;
	}
	
	IEnumerator KillTubeGlow(){
		// Rises to 15 at 40 per second, about 0.375 s, holds for 1.75 s, then falls at 20 per
		// second over about 0.75 s.
		float p = 0f;
		while (p!=15){
			p = Mathf.MoveTowards(p, 15f, Time.deltaTime*40f);
			myMat.SetFloat("_Modulator", p);
			yield return null;
		}
		yield return new WaitForSeconds(1.75f);
		while (p!=0){
			p = Mathf.MoveTowards(p, 0f, Time.deltaTime*20f);
			myMat.SetFloat("_Modulator", p);
			yield return null;
		}
		myMat.SetFloat("_Modulator", 0f);
	}
}
