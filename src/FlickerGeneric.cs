/*
 * Moves the public output value through bursts of rise-and-fall flickers, separated by random
 * pauses, for other components to read. Flicker raises output to max, may drop it to min, then
 * starts itself again until the burst count is reached. After that, Wait sleeps and begins a new
 * burst. GetFlickersThisCycle draws each burst's flicker count and speed once.
 */
using UnityEngine;
using System.Collections;

public class FlickerGeneric : MonoBehaviour {

	public bool canPauseOn;
	bool pausingOnThisCycle;
	
	public float output = 0.9f;
	int thisCycle = 1;
	int flickersThisCycle;
	float flickerSpeed = 3;
	float durrationBetweenCycles;

	public float max = 1;
	public float min = 0.5f;
	public float flickerSpeedMin = 10; 
	public float flickerSpeedMax = 15; 
	public int flickersMin = 3;
	public int flickersMax = 7;
	public float pauseMin = 0.5f;
	public float pauseMax = 2;

	// Use this for initialization
	void Start () {
		GetFlickersThisCycle();
		GetDurrationBetweenCycles();
		StartCoroutine( Flicker() );
	}
	
	IEnumerator Wait () {
		yield return new WaitForSeconds(durrationBetweenCycles);
		thisCycle = 1;
		GetFlickersThisCycle();
		StartCoroutine( Flicker() );
	}

	IEnumerator Flicker () {
		pausingOnThisCycle = false;
		while (output < max) {
			output = Mathf.MoveTowards(output, max, flickerSpeed*Time.deltaTime);
			yield return null;
		}
		
		if (canPauseOn) {
			// The int overload returns 0 to 19, so values of 10 and above give a 50% chance that
			// output stays at max this flicker.
			float chance = Random.Range(0, 20);
			if (chance >= 10) {
				pausingOnThisCycle = true;
			}
		}


		if (!pausingOnThisCycle) {
		while (output > min) {
			output = Mathf.MoveTowards(output, min, flickerSpeed*Time.deltaTime);
			yield return null;
		}
		}
		// Each finished flicker starts a fresh coroutine instead of looping, so thisCycle carries
		// the count from one to the next.
		thisCycle++;
		if (thisCycle <= flickersThisCycle) {
			StartCoroutine(Flicker());
		} else {
			GetDurrationBetweenCycles();
			StartCoroutine(Wait());
		}
	}
	
	void GetFlickersThisCycle () {
		// The int overload excludes flickersMax, so the defaults give 3 to 6 flickers per burst.
		flickersThisCycle = Random.Range(flickersMin, flickersMax);
		flickerSpeed = Random.Range(flickerSpeedMin, flickerSpeedMax);
	}
	
	void GetDurrationBetweenCycles () {
		durrationBetweenCycles = Random.Range(pauseMin, pauseMax);
	}
}
