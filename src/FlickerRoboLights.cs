/*
 * Flickers a material's _TintColor by multiplying a base colour by brightnessModifier every frame
 * in Update. Unless originalMat is set, Start takes the renderer's own material and its current
 * tint; otherwise the assigned mat and originalColor are used as given. Bursts of 1 to 3 flickers
 * move the modifier up to 1 and down to 0, and a 4 to 7 second wait follows each burst.
 */
using UnityEngine;
using System.Collections;

public class FlickerRoboLights : MonoBehaviour {
	public Material mat;
	public Color originalColor;
	public bool originalMat;
	float brightnessModifier = 0.9f;
	
	int thisCycle = 1;
	int flickersThisCycle;
	float flickerSpeed = 3; 
	float durrationBetweenCycles;
	bool holdOn;


	// Use this for initialization
	void Start () {
		if (!originalMat) {
			// renderer.material gives this renderer its own material instance, so tint changes do
			// not reach other objects that share the asset.
			mat = renderer.material;
			originalColor = mat.GetColor("_TintColor");
		} 
		GetFlickersThisCycle();
		GetDurrationBetweenCycles();
		StartCoroutine( Flicker() );
	}
	
	void Update () {
		mat.SetColor("_TintColor", originalColor * brightnessModifier);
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
		
		// When holdOn is set, the last flicker of a burst skips the fall, so the light stays lit
		// through the wait. Earlier flickers still drop to 0.
		if (!holdOn || thisCycle < flickersThisCycle) {
			while (brightnessModifier > 0) {
				brightnessModifier = Mathf.MoveTowards(brightnessModifier, 0, flickerSpeed*Time.deltaTime);
				yield return null;
			}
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
		flickersThisCycle = Random.Range(1, 4);
		flickerSpeed = Random.Range(8f, 13f);
		// The int overload gives 0 to 9, so holdOn is true for half of the bursts.
		float ch = Random.Range(0, 10);
		if (ch >= 5) {
			holdOn = true;
		} else {
			holdOn = false;
		}
	}
	
	void GetDurrationBetweenCycles () {
		// The int overload gives whole seconds from 4 to 7.
		durrationBetweenCycles = Random.Range(4, 8);
	}
}
