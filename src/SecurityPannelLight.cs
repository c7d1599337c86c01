/*
 * Blinks the emissive modulator in half-second steps until GoGreen sets working. It then swaps in
 * the green texture, holds it lit and removes this component. working is checked after the off
 * phase, so the change can lag by up to a second.
 */
using UnityEngine;
using System.Collections;

public class SecurityPannelLight : MonoBehaviour {

	bool working;
	public Texture2D greenLight;

	IEnumerator Start () {
		
		Material mat = renderer.material;
		
		while(true){
			
			mat.SetFloat("_Modulator", 1);
			yield return new WaitForSeconds(0.5f);
			
			mat.SetFloat("_Modulator", 0);
			yield return new WaitForSeconds(0.5f);
			
			if(working){
				break;
			}
		}
		
		mat.SetTexture("_emi", greenLight);
		mat.SetFloat("_Modulator", 1);
		
		Destroy(this);
	}

	public void GoGreen(){
		working = true;
	}
}
