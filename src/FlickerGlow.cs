/*
 * Flickers a GlowEffect's tint by scaling the colour captured at Start with brightnessModifier,
 * which Update writes back every frame. After a short random wait, Flicker raises the modifier
 * from 0.9 to 1 and lowers it back, repeating for a burst of 1 to 3 flickers before waiting again.
 */
using UnityEngine;
using System.Collections;

public class FlickerGlow : MonoBehaviour {
	public GlowEffect glow;
	float brightnessModifier = 0.9f;
	Color originalColor;
	
	int thisCycle = 1;
	int flickersThisCycle;
	float flickerSpeed = 3; 
	float durrationBetweenCycles;


	// Use this for initialization
	void Start () {
		GetFlickersThisCycle();
		GetDurrationBetweenCycles();
		// Captured once, before any flicker, so scaling is always applied to the base colour and
		// never compounds.
		originalColor = glow.glowTint;
		StartCoroutine( Wait() );
	}
	
	void Update () {
		glow.glowTint = originalColor * brightnessModifier;
	}
	
	IEnumerator Wait () {
		yield return new WaitForSeconds(durrationBetweenCycles);
		thisCycle = 1;
		GetFlickersThisCycle();
		StartCoroutine( Flicker() );
	}

	
	IEnumerator Flicker () {

		while (brightnessModifier < 1) {
			brightnessModifier = Mathf.MoveTowards(brightnessModifier, 1, flickerSpeed*Time.deltaTime);
			yield return null;
		}
	
		while (brightnessModifier > 0.9f) {
			brightnessModifier = Mathf.MoveTowards(brightnessModifier, 0.9f, flickerSpeed*Time.deltaTime);
			yield return null;
		}
		
		thisCycle++;
		if (thisCycle <= flickersThisCycle) {
			StartCoroutine(Flicker());
		} else {
			GetDurrationBetweenCycles();
			StartCoroutine(Wait());
		}
	}
	
	void GetFlickersThisCycle () {
		// The int overload excludes 4, giving 1 to 3 flickers. The float speed of 1 to 1.5 per
		// second makes each 0.1 rise take about 0.07 to 0.1 seconds.
		flickersThisCycle = Random.Range(1, 4);
		flickerSpeed = Random.Range(1, 1.5f);
	}
	
	void GetDurrationBetweenCycles () {
		// Bursts are separated by a pause of at most 0.3 seconds.
		durrationBetweenCycles = Random.Range(0, 0.3f);
	}
}
