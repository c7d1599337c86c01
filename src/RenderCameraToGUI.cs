/*
 * Renders this camera into a screen-sized texture with a 24-bit depth buffer and draws it
 * fullscreen in OnGUI.
 */
using UnityEngine;

public class RenderCameraToGUI : MonoBehaviour {
	
	private RenderTexture renTex;
	
	void Start () {
		renTex = new RenderTexture(Screen.width, Screen.height, 24);
		camera.targetTexture = renTex;
	}
	
	void OnGUI(){
		GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), renTex);
	}
	
}
