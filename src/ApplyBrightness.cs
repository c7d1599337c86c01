/*
 * Copies the saved brightness into the vignette component and sets the bloom threshold from it, in
 * Awake and again on each enable.
 */
using UnityEngine;

public class ApplyBrightness : MonoBehaviour {
	
	private CC_FastVignette brightness;
	
	private FastBloom bloomScript;
	
	public float b;
	
	public static ApplyBrightness instance;
	
	void Awake () {
		instance = this;
		
		brightness = GetComponent<CC_FastVignette>();
		brightness.brightness = UserData.brightness;
		
		bloomScript = GetComponent<FastBloom>();
		// A tenth of the brightness, clamped: brightness 2 gives 0.2, and brightness 5 gives 0.5,
		// which is clamped to 0.4.
		bloomScript.threshhold = Mathf.Clamp(UserData.brightness * 0.1f, 0.1f, 0.4f);
	}
	
	public void OnEnable(){
		brightness = GetComponent<CC_FastVignette>();
		brightness.brightness = UserData.brightness;
		
		bloomScript = GetComponent<FastBloom>();
		bloomScript.threshhold = Mathf.Clamp(UserData.brightness * 0.1f, 0.1f, 0.4f);
	}
	
}
