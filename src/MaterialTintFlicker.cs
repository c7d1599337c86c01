/*
 * Each frame sets the renderer's _TintColor to baseColor scaled by the output of the
 * FlickerGeneric on this object.
 */
using UnityEngine;

public class MaterialTintFlicker : MonoBehaviour {
	
	public Renderer ren;
	
	private Material mat;
	private FlickerGeneric flicker;

	public Color baseColor;
	
	void Start () {
		flicker = GetComponent<FlickerGeneric>();
		mat = ren.material;
	}
	
	void Update () {
		mat.SetColor("_TintColor",baseColor*flicker.output);
	}
}
