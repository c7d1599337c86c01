/*
 * Renders this camera into a screen-sized texture, runs an overlay shader pass over that texture
 * and over blurTex every frame, and in OnGUI draws blurTex translucently under the camera image.
 * Init turns the component back on one frame after Awake.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class AIGUI : MonoBehaviour {


	public Camera blurCam;

	public RenderTexture renTex;

	/// <summary>
	/// Static, so every AIGUI shares one material, built from the overlayShader of whichever
	/// instance reads overlayMaterial first.
	/// </summary>
	private static Material o_Material = null;
	protected Material overlayMaterial {
		get {
			if (o_Material == null) {
				o_Material = new Material(overlayShader);
				o_Material.hideFlags = HideFlags.HideAndDontSave;
			}
			
			return o_Material;
		}
	}

	public Texture2D blackPixel;

	public bool initialized;

	public Shader overlayShader;

	public Texture2D overlayTexture;

	public RenderTexture blurTex;



	// Use this for initialization
	void Awake () {
		StartCoroutine(Init());

		// The camera draws into renTex from now on, and reaches the screen only through OnGUI.
		renTex = new RenderTexture(Screen.width, Screen.height, -1, RenderTextureFormat.ARGB32);
		camera.targetTexture = renTex;
	}

	private IEnumerator Init(){
		yield return null;
		enabled = true;
	}

	// Update is called once per frame
	void Update () {
		
		// Reading overlayMaterial here creates the material on first use, since only that getter
		// creates it.
		if(overlayMaterial != null){
			overlayMaterial.SetFloat("_Intensity", 20f);
			overlayMaterial.SetTexture("_Overlay", overlayTexture);
			Graphics.Blit(blurTex, blurTex, overlayMaterial, 2);
			Graphics.Blit(renTex, renTex, overlayMaterial, 2);
		}

	}

	void OnGUI(){
		GUI.depth = 0;
		GUI.color = new Color(1,1,1,0.7f);
		// Drawing blurTex twice at alpha 0.7 raises its cover to 1 - 0.3 × 0.3 = 0.91.
		GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), blurTex);
		GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), blurTex);
		

		GUI.color = new Color(1,1,1,1);
		GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), renTex);
	}

}
