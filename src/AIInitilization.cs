/*
 * Runs a start-up sequence: after three seconds a blue-haze panel and logo open from the screen
 * centre, stay until the audio finishes, close again, and then the level "Intro_Adjusted" is
 * loaded. SwitchOnLogo drives widthMod and heightMod, which OnGUI reads to size both panel and
 * logo. Update blinks a caption by toggling it every 0.2 seconds. PlaySwitchOnAudio and the hum
 * coroutines run alongside on two audio sources.
 */
using UnityEngine;
using System.Collections;

public class AIInitilization : MonoBehaviour {

	public Texture2D blackPixel;
	public Texture2D blueHaze;
	public Texture2D scanLines;
	public Texture2D aiLogo;
	public GUISkin skin;
	
	public Texture2D helmetInterior;
	
	private Rect fullScreenRect;
	
	private float logoWidth;
	
	public GameObject audioClips;
	
	private float widthMod;
	private float heightMod;
	
	public AudioSource hum;
	public AudioClip clip;
	public AudioClip switchClip;
	public FadeInOut fadeScript;
	public FlickerGeneric flicker;


	
	void Start () {
		fullScreenRect = new Rect(0,0,Screen.width,Screen.height);
		logoWidth = Screen.height* (0.8f);
		
		StartCoroutine(SwitchOnLogo());
		
		clock = Time.time;
	}
	
	private float clock;
	private bool on;
	
	void Update () {
		// Flips on every 0.2 seconds of game time, so the caption blinks at about 2.5 cycles per
		// second.
		if(clock + 0.2f < Time.time){
			if(on){
				on = false;
			}
			else{
				on = true;
			}
			clock = Time.time;
		}
	}
	
	private Color white = new Color(1,1,1,1);
	
	void OnGUI(){
		
		GUI.skin = GlobalGUI.mainSkin;
		GUI.color = white;
		
		GUI.depth = 0;
		fullScreenRect = new Rect(Screen.width/2-((Screen.width/2)*widthMod), 
									Screen.height/2-((Screen.height/2)*heightMod), 
									Screen.width*widthMod, 
									Screen.height*heightMod);
		GUI.DrawTexture(new Rect(0,0,Screen.width + 30, Screen.height + 30), blackPixel);
		// GUI.color stays at this flicker alpha for the logo and the scan lines drawn after the
		// haze.
		GUI.color = new Color(1,1,1,flicker.output);
		GUI.DrawTexture(fullScreenRect, blueHaze);
		
		GUI.depth = -100;
		// The logo is a square with side 0.8 × screen height, scaled by both mods. On a screen
		// 1080 high it is 864 pixels when fully open.
		GUI.DrawTexture(new Rect(Screen.width/2-(logoWidth*widthMod*0.5f),Screen.height/2-(logoWidth*heightMod*0.5f),logoWidth*widthMod,logoWidth*heightMod), aiLogo);
		GUI.depth = 0;
		
		GUI.DrawTextureWithTexCoords(fullScreenRect, scanLines, new Rect(0, 0, 3f, 5));
		
		// Uses the "TextRedRightLarge" style from GlobalGUI.mainSkin and fills the bottom-right
		// 16% by 5% of the screen.
		if(on)
		GUI.Label(new Rect(Screen.width - Screen.width*0.16f, Screen.height - Screen.height*0.05f, Screen.width*0.16f, Screen.height*0.05f), 
				  "Virtual Intelligence Initilization", 
				  "TextRedRightLarge");
	}
	
	
	private IEnumerator SwitchOnLogo(){
		yield return new WaitForSeconds(3f);
		StartCoroutine(PlaySwitchOnAudio());
		widthMod = 0.01f;
		yield return new WaitForSeconds(0.1f);
		while(!Mathf.Approximately(widthMod, 1f)){
			widthMod = Mathf.MoveTowards(widthMod, 1f, Time.deltaTime*2f);
			yield return null;
		}
		while(!Mathf.Approximately(heightMod, 1f)){
			heightMod = Mathf.MoveTowards(heightMod, 1f, Time.deltaTime*8f);
			yield return null;
		}
		yield return new WaitForSeconds(2f);
		
		// Waits until this object's AudioSource is silent before fading out the hum and playing
		// switchClip.
		while(audio.isPlaying){
			yield return null;
		}
		
		StartCoroutine(StopHum());
		audio.clip = switchClip;
		audio.Play();

		while(!Mathf.Approximately(heightMod, 0f)){
			heightMod = Mathf.MoveTowards(heightMod, 0f, Time.deltaTime*8f);
			yield return null;
		}
		
		while(!Mathf.Approximately(widthMod, 0f)){
			widthMod = Mathf.MoveTowards(widthMod, 0f, Time.deltaTime*8f);
			yield return null;
		}
		yield return new WaitForSeconds(0.5f);
		
		Application.LoadLevel("Intro_Adjusted");
		
		yield return new WaitForSeconds(1f);
	}
	
	/// <summary>
	/// Plays whatever clip the source already holds and fades in the hum. Once that clip ends, it
	/// plays clip on the same source.
	/// </summary>
	private IEnumerator PlaySwitchOnAudio(){
		yield return new WaitForSeconds(0.5f);
		audio.Play();
		
		StartCoroutine(StartHum());
		
		while(audio.isPlaying){
			yield return null;
		}
		audio.clip = clip;
		audio.Play();
	}
	
	private IEnumerator PlaySwitchOffAudio(){
		yield return new WaitForSeconds(0.5f);
		audio.clip = switchClip;
		audio.Play();
	}
	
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
