/*
 * Starts the third part of the linked evaluator sequence when a WiFi message arrives.
 */
using UnityEngine;

public class EvaluatorWiFiConnection : MonoBehaviour {
	public NIS_Evaluator nis;

	void WiFi(){
		StartCoroutine( nis.PlayPart3() );
	}
}
