/*
 * Applies a FlickerGeneric output to light intensities and material modulators whenever it
 * changes, until SetToFullBright freezes everything at a bright level and runs the power-up:
 * enabling and destroying the listed objects and calling compScript.PowerUp. FlickerGeneric must
 * sit on the same GameObject, since Start fetches it with GetComponent.
 */
using UnityEngine;

public class LightFlickerer : MonoBehaviour {
	
	public bool cheat;
	public Light[] lights;
	public Material[] mats;
	public Material[] brightMats;
	public Material compScreenMat;
	
	public GameObject[] stuffToEnableOnPowerup;
	public GameObject[] stuffToDestroyOnPowerup;
	
	private FlickerGeneric flicker;
	private float lastFlickerOutput;
	
	public float clampCompMatLowValue = 0.1f;
	public ObservationMaintenenceComputer compScript;

	void Start () {
		
		flicker = GetComponent<FlickerGeneric>();
		
		if(cheat){
			Debug.LogWarning("Cheating on " + gameObject.name);
			SetToFullBright();
			}
		}
	
	void Update () {
		// Skipping unchanged output avoids resetting every light and material each frame.
		if(flicker.output != lastFlickerOutput){
			foreach(Light l in lights)
				l.intensity = flicker.output;
			foreach(Material m in mats)
				m.SetFloat("_Modulator", flicker.output);
			foreach(Material m in brightMats)
				m.SetFloat("_Modulator", Mathf.Clamp(flicker.output, 0.1f, 0.5f));
			if(compScreenMat)
				compScreenMat.SetFloat("_multiplier", Mathf.Clamp(flicker.output, clampCompMatLowValue, 0.2f));
			lastFlickerOutput = flicker.output;
			}
		}
	
	public void SetToFullBright(){
		
		// Disabling the component stops Update, so flicker output no longer overwrites these fixed
		// values.
		this.enabled = false;
		foreach(Light l in lights){
			if(l){
				l.intensity = flicker.max*1.5f;
				l.range = l.range*1.25f;
				}
			}
		foreach(Material m in mats){
			if(m)
				m.SetFloat("_Modulator", flicker.max);
			}
		foreach(Material m in brightMats){
			if(m)
				m.SetFloat("_Modulator", 0.5f);
			}
		if(compScreenMat)
			compScreenMat.SetFloat("_multiplier",0.2f);
			
		foreach(GameObject o in stuffToEnableOnPowerup){
			if(o)
				o.SetActive(true);
			}
		foreach(GameObject o in stuffToDestroyOnPowerup){
			if(o)
				Destroy(o);
			}
		if(compScript)
			compScript.PowerUp();
		}
	}
