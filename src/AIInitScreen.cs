/*
 * Plays a boot-up screen: a panel grows from the screen centre, blinks two texts, reveals six more
 * text images one by one, then collapses and disables itself. SwitchOnScreen drives it by changing
 * widthMod, heightMod, phase and flash, which OnGUI reads each frame to size the panel and choose
 * what to draw. Callers reach it through the static instance set in Awake and must run
 * SwitchOnScreen as a coroutine.
 */
using UnityEngine;
using System.Collections;

public class AIInitScreen : MonoBehaviour {
	
	public Texture2D black;
	public Texture2D bg;
	public Texture2D scanLines;
	public Texture2D text1;
	public Texture2D text2;
	public Texture2D text3;
	public Texture2D text4;
	public Texture2D text5;
	public Texture2D text6;
	public Texture2D text7;
	public Texture2D text8;
	private Rect fullScreenRect;
	
	private float widthMod;
	private float heightMod;
	
	public AudioSource hum;
	public AudioClip clip;
	public AudioClip switchClip;
	
	public static AIInitScreen instance;
	
	/// <summary>
	/// Runs from 0 to 8. Phase 1 shows the blinking pair, phases 2 to 7 each add one text and keep
	/// the earlier ones, and phase 8 hides all text.
	/// </summary>
	private int phase;
	private bool flash;
	
	void Awake () {
		instance = this;
	}
	
	void OnGUI(){
		// The rect is centred and scaled by the two mods. On a 1000-wide screen with widthMod 0.5,
		// x = 500 - 250 = 250 and width = 500.
		fullScreenRect = new Rect(Screen.width/2-((Screen.width/2)*widthMod), Screen.height/2-((Screen.height/2)*heightMod), Screen.width*widthMod, Screen.height*heightMod);
		GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), black);
		GUI.DrawTexture(fullScreenRect, bg);
		// A 3 by 5 UV rect repeats the scan lines three times across and five times down when the
		// texture wraps. Drawing them twice doubles their opacity.
		GUI.DrawTextureWithTexCoords(fullScreenRect, scanLines, new Rect(0, 0, 3f, 5));
		GUI.DrawTextureWithTexCoords(fullScreenRect, scanLines, new Rect(0, 0, 3f, 5));
		
		
		// This pair is drawn only in phase 1, and only while flash is on.
		if(phase > 0 && phase < 2 && flash){
			GUI.DrawTexture(new Rect(Screen.width*0.5f - Screen.width*0.6f *0.5f, Screen.height*0.15f, Screen.width*0.6f, Screen.width*0.6f * 0.306f), text1);
			GUI.DrawTexture(new Rect(Screen.width*0.5f - Screen.width*0.7f *0.5f, Screen.height*0.6f, Screen.width*0.7f, Screen.width*0.7f * 0.061f), text2);
		}
		
		if(phase < 8){
		
			if(phase > 1){
				GUI.DrawTexture(new Rect(Screen.width*0.5f - Screen.width*0.45f *0.5f, Screen.height*0.1f, Screen.width*0.45f, Screen.width*0.45f * 0.157f), text3);
			}
			if(phase > 2){
				GUI.DrawTexture(new Rect(Screen.width*0.1f, Screen.height*0.3f, Screen.width*0.6f, Screen.width*0.6f * 0.059f), text4);
			}
			if(phase > 3){
				GUI.DrawTexture(new Rect(Screen.width*0.1f, Screen.height*0.43f, Screen.width*0.7f, Screen.width*0.7f * 0.094f), text5);
			}
			if(phase > 4){
				GUI.DrawTexture(new Rect(Screen.width*0.13f, Screen.height*0.5f + Screen.height*0.08f, Screen.width*0.55f, Screen.width*0.55f * 0.051f), text6);
			}
			if(phase > 5){
				GUI.DrawTexture(new Rect(Screen.width*0.13f, Screen.height*0.5f +Screen.height*0.08f*2f, Screen.width*0.55f, Screen.width*0.55f * 0.048f), text7);
			}
			if(phase > 6){
				GUI.DrawTexture(new Rect(Screen.width*0.13f, Screen.height*0.5f +Screen.height*0.08f*3f, Screen.width*0.55f, Screen.width*0.55f * 0.052f), text8);
			}
		}
	}


	public IEnumerator SwitchOnScreen(){
		enabled = true;

		StartCoroutine(PlaySwitchOnAudio());

		widthMod = 0.01f;


		yield return new WaitForSeconds(0.1f);
		// Width grows at 2 per second, so opening from 0.01 takes about half a second. Height
		// keeps its old value until the next loop, which is zero on the first run.
		while(!Mathf.Approximately(widthMod, 1f)){
			widthMod = Mathf.MoveTowards(widthMod, 1f, Time.deltaTime*2f);
			yield return null;
		}
		// MoveTowards lands exactly on its target, so this exact comparison still ends. At 8 per
		// second the height opens in about an eighth of a second.
		while(heightMod != 1f){
			heightMod = Mathf.MoveTowards(heightMod, 1f, Time.deltaTime*8f);
			yield return null;
		}
		phase ++;

		// Five on/off blinks in half-second steps keep phase 1 for about 5.5 seconds.
		yield return new WaitForSeconds(0.5f);
		flash = true;
		yield return new WaitForSeconds(0.5f);
		flash = false;
		yield return new WaitForSeconds(0.5f);
		flash = true;
		yield return new WaitForSeconds(0.5f);
		flash = false;
		yield return new WaitForSeconds(0.5f);
		flash = true;
		yield return new WaitForSeconds(0.5f);
		flash = false;
		yield return new WaitForSeconds(0.5f);
		flash = true;
		yield return new WaitForSeconds(0.5f);
		flash = false;
		yield return new WaitForSeconds(0.5f);
		flash = true;
		yield return new WaitForSeconds(0.5f);
		flash = false;
		yield return new WaitForSeconds(0.5f);
		phase ++;
		yield return new WaitForSeconds(1f);
		phase ++;
		yield return new WaitForSeconds(2f);
		phase ++;
		yield return new WaitForSeconds(2f);
		phase ++;
		yield return new WaitForSeconds(2f);
		phase ++;
		yield return new WaitForSeconds(2f);
		phase ++;
		yield return new WaitForSeconds(2f);
		// Phase reaches 8 here, which hides all text before the panel closes, height first and
		// then width.
		phase ++;

		while(!Mathf.Approximately(heightMod, 0f)){
			heightMod = Mathf.MoveTowards(heightMod, 0f, Time.deltaTime*8f);
			yield return null;
		}

		while(!Mathf.Approximately(widthMod, 0f)){
			widthMod = Mathf.MoveTowards(widthMod, 0f, Time.deltaTime*8f);
			yield return null;
		}
		// Disabling the component stops OnGUI, so even the black backdrop disappears.
		enabled = false;
	}
	
	/// <summary>
	/// Plays clip on this object's own AudioSource half a second after the switch-on starts. The
	/// loop only keeps the coroutine running until playback ends.
	/// </summary>
	private IEnumerator PlaySwitchOnAudio(){
		yield return new WaitForSeconds(0.5f);
		audio.clip = clip;
		audio.Play();
		
		while(audio.isPlaying){
			yield return null;
		}
	}
	
	private IEnumerator PlaySwitchOffAudio(){
		yield return new WaitForSeconds(0.5f);
		audio.clip = switchClip;
		audio.Play();
	}
	
	/// <summary>
	/// Volume rises by at most 1 per second, so going from 0 to 0.5 takes about half a second.
	/// </summary>
	private IEnumerator StartHum(){
		hum.volume = 0;
		hum.Play();
		
		while(hum.volume < 0.5f){
			hum.volume = Mathf.MoveTowards(hum.volume, 0.5f, Time.deltaTime);
			yield return null;
		}
	}
	
	private IEnumerator StopHum(){
		while(hum.volume > 0f){
			hum.volume = Mathf.MoveTowards(hum.volume, 0f, Time.deltaTime);
			yield return null;
		}
	}

	
}
