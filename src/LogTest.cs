/*
 * Logs the linear gain 10^(db/20) every frame; for example, db -20 gives 0.1.
 */
using UnityEngine;

public class LogTest : MonoBehaviour {

	public float db;

	void Update () {
		float n = 1000000000f;
		float A = 1000000000f;
		float mag = db;
		float attenuation = A * Mathf.Pow(10, mag/20) / n;
		Debug.Log(attenuation);
	}
}
