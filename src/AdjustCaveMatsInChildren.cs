/*
 * On start, sets foreground and background colours on child mesh materials that use one of four
 * cave shaders. The colours come from copyScript when it is assigned, otherwise from this
 * component.
 */
using UnityEngine;

public class AdjustCaveMatsInChildren : MonoBehaviour {
	
	public Color BGColor = new Color(0.203f, 0.282f, 0.325f, 1f);
	public Color FGColor = new Color(0.0117f, 0.0235f, 0.0313f, 1);

	
	public AdjustCaveMatsInChildren copyScript;
	
	private MeshRenderer[] renderers;
	
	private Material m;
	
	void Start () {
		renderers = (MeshRenderer[])GetComponentsInChildren<MeshRenderer>();
		
		foreach(MeshRenderer ren in renderers){
			// Reading ren.material gives each renderer its own material instance, so only these
			// renderers change.
			m = ren.material;
			if(m.shader.name == "Ascension/HR/Cave" || m.shader.name == "Ascension/HR/CaveOpaque" || m.shader.name == "Ascension/HR/CaveOpaqueEMI" || m.shader.name == "Ascension/HR/CaveOpaqueEMI_Distance"){
				if(copyScript == null){
					m.SetColor("_FGColor", FGColor);
					m.SetColor("_BGColor", BGColor);
				}
				else{
					m.SetColor("_FGColor", copyScript.FGColor);
					m.SetColor("_BGColor", copyScript.BGColor);
				}
			}
		}
	}
	
}
