/*
 * Letterboxes the camera when the aspect ratio is within 0.05 of 4:3, 16:10 or 5:4; other ratios
 * keep the full viewport.
 */
using UnityEngine;

public class LetterBox : MonoBehaviour {
	
	void Start () {
		
		float ratio = Screen.width * 1.0f / Screen.height;
		
		if(Mathf.Abs(ratio - 1.33f) < 0.05f){ // 4/3
			Debug.Log("DErp");
			// At 1024×768 the ratio is 1.333, so the view keeps the middle 75% of the height.
			camera.rect = new Rect(0, 0.125f, 1f, 0.75f);
		}
		
		else if(Mathf.Abs(ratio - 1.6f) < 0.05f){ // 16/10
			Debug.Log("Ferp");
			camera.rect = new Rect(0, 0.05f, 1f, 0.9f);
		}
		
		else if(Mathf.Abs(ratio - 1.25f) < 0.05f){ // 5/4
			Debug.Log("-----MERP------");
			camera.rect = new Rect(0, 0.125f, 1f, 0.75f);
		}
	
	}
	
}
