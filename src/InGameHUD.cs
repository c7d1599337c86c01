/*
 * Draws the shield and life-support readouts near the bottom left as text bars, filled by
 * Samus.instance's current energy and health divided by their starting values. Start picks a
 * vertical offset from the screen's aspect ratio and, when init is set, moves barChargeModifier
 * toward 1 over time. OnGUI rebuilds both bar strings on every call.
 */
using UnityEngine;
using System.Collections;

public class InGameHUD : MonoBehaviour {
	public static InGameHUD instance;
	public Texture2D barBG;
	public Texture2D energyBarPixel;
	public Texture2D healthBarPixel;
	
	float width;
	float healthAmount;
	float shieldAmount;
	public float barChargeModifier;

	float letterboxOffset;
	

	public bool init = true;

	float lineHeight = 0.028f;

	void Awake () {
		instance = this;
	}
	
	// Use this for initialization
	void Start () {
		float aspectRatio = (float)Screen.width/(float)Screen.height;
		
		// Near 4:3 (within 0.1 of 1.33) the HUD is raised by 8% of the screen height, and near
		// 16:10 by 1%. Other ratios, such as 16:9 at 1.78, keep an offset of 0.
		if (Mathf.Abs(aspectRatio - 1.33f) < 0.1f) {
			letterboxOffset = Screen.height * 0.08f;
		} else if (Mathf.Abs(aspectRatio - (8.0f/5.0f)) < 0.1f) {
			letterboxOffset = Screen.height * 0.01f;
		}
		
		if (init) {
			StartCoroutine(Activate());
		}
	}
	
	public void OnGUI () {
		GUI.skin = GlobalGUI.hudSkin;
		
		// The top of the HUD sits at 83% of screen height, raised by the letterbox offset.
		float startY = Screen.height*0.83f - letterboxOffset;
		float barWidth = Screen.width*0.3f;

		float spX = Screen.width*0.037f;

		GUI.Label(new Rect(spX, startY, barWidth, Screen.height*0.1f), Strings.Shield, "25Left");


		// Fractions of the starting values, where 1 means full.
		float h = Samus.instance.health/Samus.instance.healthOnStart;
		float e = Samus.instance.energy/Samus.instance.energyOnStart;

		string blocks = "|";
		for (int i = 0; i < 23; i++) {
			// Each of the 23 slots fills when e*23 reaches its index, so any positive value fills
			// slot 0. For example, e = 0.5 gives 11.5, which fills slots 0 to 11 and draws 12
			// dashes.
			if ((e*23 >= i) && e > 0) {
				blocks += "-";
			} else {
				blocks += " ";
			}
		}
		blocks += "|";

		GUI.Label(new Rect(Screen.width*0.034f, startY + Screen.height*lineHeight*0.7f, barWidth, Screen.height*0.1f), blocks, "25Left");

		GUI.Label(new Rect(spX, startY + Screen.height*lineHeight*2, barWidth, Screen.height*0.1f), Strings.lifeSupport, "25Left");

		string h_blocks = "|";
		for (int i = 0; i < 23; i++) {
			if ((h*23 >= i) && h > 0) {
				h_blocks += "-";
			} else {
				h_blocks += " ";
			}
		}
		h_blocks += "|";

		GUI.Label(new Rect(Screen.width*0.034f, startY + Screen.height*lineHeight*2.7f, barWidth, Screen.height*0.1f), h_blocks, "25Left");
	}

	IEnumerator Activate (){
		while (barChargeModifier != 1) {
			// Moves up to 1 per second, so starting from 0 it takes about a second. MoveTowards
			// lands exactly on 1, which ends the loop.
			barChargeModifier = Mathf.MoveTowards (barChargeModifier, 1, Time.deltaTime);
			yield return null;
		}
	}
}
