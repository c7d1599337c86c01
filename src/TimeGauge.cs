/*
 * Converts a delay into scaled time and waits in unscaled real time.
 */
using UnityEngine;
using System.Collections;

public class TimeGauge {

	public static float Gauge(float t) {
		if (Time.timeScale == 1f) {
			return t;
		} else if (Time.timeScale != 0f) {
			// Equals t * timeScale, so at scale 2 a 0.1 delay becomes 0.2.
			return t / (1f / Time.timeScale);
		} else {
			return t / 10000f;
		}
	}
	
		
	public static IEnumerator WaitForSecondsInRealTime(float durration) {
		float time = Time.realtimeSinceStartup;
		while(time + durration > Time.realtimeSinceStartup) {
			yield return null;
		}
	}
	
}
