/*
 * Boss controller in which feeding slugs tints the queen and a second coloured slug makes her
 * explode. Destroying nine eggs starts the foraging phase and a cutscene. The public static
 * instance and foraging fields make this state reachable without a reference. Progress goes
 * through SaveManager with an argument naming the stage, and SaveManager_Load rebuilds the tint,
 * foraging setup or aftermath from that argument without replaying any sequence.
 */
using UnityEngine;
using System.Collections;

public class SlugQueen : SavableObject
{	
	#region Variables
	
	public enum State {
		Normal,
		Purple,
		Yellow
	}
	
	public State state = State.Normal;
	
	public static SlugQueen instance;
	public static bool foraging = false;
	public GameObject[] stuffToDestroy;
	public GameObject[] stuffToActivate;
	public SlugEgg[] eggs;
	public GameObject flashParticle;
	
	private int destroyedEggs = 0;	
	private int eggNumber = 0;
	public Transform camPoint;
	public Transform explodeCamPoint;
	public Animation queenAnim;
	public bool cheat = false;
	
	
	public SlugForaging[] forageObjects;
	
	public GameObject fhSlug;
	
	public GameObject dmgSlug;

	public GameObject blocker;
	
	public bool dead = false;
	
	public Renderer ren;
	private Material myMat;
	
	public GameObject drips;
	public GameObject slugBloodSplatters;
	
	public Transform playerSpawnPoint;
	public Transform playerWalkPoint;
	
	
	
	
	public AudioListener playerListener;
	public AudioListener queenListener;
	
	
	
	private Color yellow = new Color(0.274f, 0.427f, 0.0705f);
	private Color purple = new Color(0.2588f, 0.0705f, 0.4274f);
	
	#endregion
	
	#region Efects
	
	/// <summary>
	/// Plays the eat clip twice in a row, then applies the colour. White only eats, and any other
	/// name logs a warning.
	/// </summary>
	public IEnumerator SlugEnteredMouth(string inputColor) 
	{
		AudioWrapper.PostEvent("E2_5_SlugQueenFeed", gameObject);
		queenAnim.Play("Eat");
		while (queenAnim.IsPlaying("Eat"))
			yield return null;
		
		queenAnim.Play("Eat");
		while (queenAnim.IsPlaying("Eat"))
			yield return null;
		
		queenAnim.CrossFade("Idle");
		if (inputColor == "Purple" || inputColor == "Yellow")
			ApplyNewColor(inputColor);
		else if (inputColor != "White")
			Debug.LogWarning("Slug entered mouth without purple, yellow, or white coloring");
	}
	
	public void RegisterEgg() {		
		eggNumber++;	
	}
	
	public void EggDestroyed()
	{
		destroyedEggs ++;
		
		// The comparison is exact, so only the ninth call starts the foraging phase and cutscene.
		// Every other call, including any after the ninth, just plays the EggDestroy clip.
		if (destroyedEggs == 9) {
			ActivateAndDestroyStuff();
			AudioWrapper.PostEvent("E2_5_SlugQueenEggDestroyed", gameObject);
			StartCoroutine(PlayDestroyedEggSequence());
		} 
		else 
		{
			StartCoroutine(PlayEggDestroyAnim());
		}
	}
	
	private IEnumerator PlayEggDestroyAnim()
	{
		queenAnim.Play("EggDestroy");
		
		// Cross-fades back to idle at 75% of the way through the clip rather than waiting for it
		// to end.
		while (queenAnim["EggDestroy"].normalizedTime < 0.75) {
			yield return null;
		}
		
		queenAnim.CrossFade("Idle");
	}
	
	private IEnumerator PlayDestroyedEggSequence()
	{
		StartCoroutine(Samus.instance.HolsterWeaponNIS());
		Samus.instance.transferToNIS = true;
		
		Samus.instance.CameraTriggerEntered(camPoint.position, true, true, false);
		AudioWrapper.PostEvent("E2_5_SlugQueenAllEggsDestroyed", gameObject);
		queenAnim.CrossFade("EggDestroyAll");
		yield return new WaitForSeconds(2.6f);
		
		CameraShake.instance.Shake(1f, 0.015f);
		yield return new WaitForSeconds(2f);
		Samus.instance.CameraTriggerExited();

		DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("Slug Thug"), this, MonologueEnd);
		// The object is registered with the save list here; SaveManager.Save in MonologueEnd
		// writes it once the dialogue ends.
		SaveManager.AddGameObjectToSaveList(gameObject, "EggsDestroyed");
		
		
	}
	
	private void MonologueEnd() {
		Samus.instance.transferToNIS = false;
		Samus.state = Samus.State.Idle;
		SaveManager.Save();
		
	}
	
	
	#endregion
	
	#region Core

	
	void Awake()
	{
		instance = this;
		// Reading ren.material gives this renderer its own material copy, so tint changes affect
		// only this queen. The tint starts black.
		myMat = ren.material;
		myMat.SetColor("_Tint", Color.black);
	}
	
	IEnumerator Start() 
	{
		yield return new WaitForSeconds(0.1f);
				
		if (cheat) {
			Debug.LogWarning("cheat called on slug queen");
			ActivateAndDestroyStuff();
		}
		
	}
	
	void OnEnable() {
		if (!dead) {
			AudioWrapper.PostEvent("E2_5_SlugQueenIdle", gameObject);
		}	
	}
	
	/// <summary>
	/// This also runs on load and for the cheat, so stuffToDestroy entries may already be gone; the
	/// null check skips them.
	/// </summary>
	public void ActivateAndDestroyStuff() {
		foraging = true;		
		foreach (GameObject o in stuffToDestroy) {
			if (o)
				Destroy(o);
		}
		
		foreach (GameObject o in stuffToActivate)
			o.SetActive(true);
		
		foreach (SlugForaging o in forageObjects)
			o.SendMessage("ActivateForagingSlug");
	}
	
	#endregion
	
	#region CommonCallbacks
	
	void BlasterHit()
	{
		

	
	}
	
	
	/// <summary>
	/// The first coloured slug, fed while the state is Normal, fades the queen to that colour. Any
	/// slug that arrives once the state is Purple or Yellow explodes her. The state changes only
	/// when the fade finishes, about 1 s later.
	/// </summary>
	public void ApplyNewColor(string color) {
		if (state == State.Normal) {
			StartCoroutine(CrossFadeColor(color));			
		} else {
			StartCoroutine(ExplodeSlug());
		}
	}
	
	/// <summary>
	/// The colour name is registered with the save list first. lTime climbs by deltaTime each frame
	/// and reaches exactly 1 after about a second. Each lerp starts from the previous frame's
	/// colour, so with 0.02 s frames the first step covers 2% of the gap and later steps grow until
	/// lTime is 1 and the tint equals the target. White leaves the state unchanged.
	/// </summary>
	private IEnumerator CrossFadeColor(string color) {

		
		SaveManager.AddGameObjectToSaveList(gameObject, color);
		float lTime = 0;
		Color lerpColor = myMat.GetColor("_Tint");
		AudioWrapper.PostEvent("E2_5_SlugQueenColorChange",gameObject);
		if (color == "Purple") {
			while (lTime != 1f) {
				lTime = Mathf.MoveTowards(lTime, 1f, Time.deltaTime);
				lerpColor = Color.Lerp(lerpColor, purple, lTime);
				myMat.SetColor("_Tint", lerpColor);
				yield return null;
			}
			state = SlugQueen.State.Purple;
		} else if (color == "Yellow") {
			while (lTime != 1f) {
				lTime = Mathf.MoveTowards(lTime, 1f, Time.deltaTime);
				lerpColor = Color.Lerp(lerpColor, yellow, lTime);
				myMat.SetColor("_Tint", lerpColor);
				yield return null;
			}
			state = SlugQueen.State.Yellow;
		} else {
			while (lTime != 1f) {
				lTime = Mathf.MoveTowards(lTime, 1f, Time.deltaTime);
				lerpColor = Color.Lerp(lerpColor, Color.white, lTime);
				myMat.SetColor("_Tint", lerpColor);
				yield return null;
			}
		}
		
	}
	
	public IEnumerator ExplodeSlug() {
		
		
		
		// dead is set at once, so OnEnable stops posting the idle sound from this point on.
		dead = true;
		yield return new WaitForSeconds(1f);
		
		AudioWrapper.PostEvent("E2_5_SlugQueenExplode", gameObject);
		StartCoroutine(CrossFadeColor("White"));
		yield return new WaitForSeconds(0.2f);
		FadeInOut.instance.FadeToWhite(0.2f);
		AudioWrapper.PostEvent("E2_5_SlugQueenDrips",gameObject);
		gameObject.SendMessage("audioE2_5_SlugQueenIdle_Asset_Stop");
		yield return new WaitForSeconds(1f);
		
		
		SaveManager.AddGameObjectToSaveList(gameObject, "Dead");
		// While the screen is white, the player is moved to the spawn point and sent walking.
		// PlayerArivedAtPoint, whose name is passed to the walk routine, hands control back and
		// saves.
		Samus.instance.myTransform.position = playerSpawnPoint.position;
		Samus.instance.SetOrientationToRight();
		yield return null;
		StartCoroutine(Samus.instance.WalkToTargetAndCallBack(playerWalkPoint.position, 0.2f, false, this, "PlayerArivedAtPoint", null, null, true));
		// Three frames pass before the camera switches and snaps to its target.
		yield return null; yield return null; yield return null;
		
		Samus.instance.CameraTriggerEntered(explodeCamPoint.position, true, true, false);
		PlayerCameraController.instance.SnapToTarget();
		yield return new WaitForSeconds(1f);
		FadeInOut.instance.FadeFromWhite(1f);
		
		drips.SetActive(true);
		Destroy(fhSlug);
		dmgSlug.SetActive(true);
		AudioWrapper.PostEvent("E2_5_SlugQueenDrippingGuts",dmgSlug);
		slugBloodSplatters.SetActive(true);

		yield return new WaitForSeconds(0.5f);
		playerListener.enabled = true;
		queenListener.enabled = false;
		dmgSlug.animation.Play();
		
		Destroy(blocker);
		
		
		
	}
	
	void PlayerArivedAtPoint() {
		AudioWrapper.SetMusicState("E2_Music","NULL");
		Samus.instance.CameraTriggerExited();
		Samus.instance.transferToNIS = false;
		Samus.state = Samus.State.Idle;
		SaveManager.Save();
		Achievements.GrantAchivement("Regicide");
		
	}
	
	
	#endregion
	
	public override void SaveManager_Load(string arg)
	{
		foreach (SlugEgg egg in eggs)
			egg.EggReloadDamage();
		
		ActivateAndDestroyStuff();
		
		// Any argument, including EggsDestroyed, first restores the egg damage and the foraging
		// setup. The colours load straight to their final tint with no fade, and Dead also
		// rebuilds the aftermath.
		if (arg == "Yellow") {
			myMat.SetColor("_Tint", yellow);
			state = SlugQueen.State.Yellow;
		}
		
		if (arg == "Purple") {
			myMat.SetColor("_Tint", purple);
			state = SlugQueen.State.Purple;
		}
		
		if (arg == "Dead") {
			drips.SetActive(true);
			Destroy(fhSlug);
			dmgSlug.SetActive(true);
			slugBloodSplatters.SetActive(true);
			Destroy(blocker);
		}
		
	}
}
