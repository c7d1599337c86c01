/*
 * Runs the scripted sequence in which the rat is killed, the player picks up the blaster, and the
 * player is then taken through the weapon, charge and flashlight tutorials before the game saves.
 * WiFi starts KillRat, which plays the death effects and sets ratDead. Used only walks the player
 * over to run PickMeUp after that flag is set. PickMeUp and the cheat path in Start both end in
 * LaserSightTutorial, whose last full-screen page uses FullScreenTutorialCallBack to register and
 * save this object. SaveManager_Load jumps straight to the finished state without replaying any of
 * it.
 */
using UnityEngine;
using System.Collections;

public class BlasterPickup : SavableObject 
{
	public Rat rat;
	public SkinnedMeshRenderer ratRenderer;
	public MeshRenderer gunRenderer;
	public Light myLight;
	public GameObject particle;
	public GameObject blood;
	public GameObject bloodMist;
	public DataPoint dataPoint;
	public GameObject ratsNest;
	public GameObject hiddenPan;
	public Transform particlePos;
	public Transform bloodPos;
	public Transform bloodMistPos;
	/// <summary>
	/// Set only at the end of KillRat; until then Used refuses the pickup and shows a message
	/// instead.
	/// </summary>
	bool ratDead;
	public AudioClip powerUpSound;
	/// <summary>
	/// When ticked, Start skips the rat and the pickup: shooting is enabled, combat spawns and the
	/// tutorial starts at once.
	/// </summary>
	public bool cheat;
	public GenericSpawner combatSpawner;
	
	void Start()
	{
		if(cheat)
		{
			Debug.Log ("Cheat called on blaster pickup");

			UserData.canShoot = true;
			combatSpawner.Spawn();
			InGameHUD.instance.enabled = true;
			StartCoroutine(LaserSightTutorial());
		}
	}
	
	void Used()
	{
		
		if(ratDead)
		{
			// This component and the method name are passed as a string, so the compiler would not
			// catch a rename of PickMeUp.
			StartCoroutine(Samus.instance.WalkToTargetAndCallBack(transform.position, -0.6f, false, this, "PickMeUp", null, null, false));
		}
		else
		{
			OnScreenMessages.ShowText(Strings.ImTooFarAway);
		}
	}
	
	IEnumerator PickMeUp()
	{	
		AudioWrapper.PostEvent("Player_Crouch", Samus.instance.gameObject);
		Samus.instance.anim.CrossFade("PickUpCrouch");
		// Waits until the crouch animation is half played (normalizedTime 0.5), so the gun
		// disappears partway through the crouch rather than at its start.
		while(Samus.instance.anim["PickUpCrouch"].normalizedTime < 0.5f)
		{
			yield return null;	
		}
		gunRenderer.enabled = false;
		UserData.canShoot = true;
		OnScreenMessages.ShowText(Strings.WeaponStillWorks);
		AudioWrapper.PostEvent("Player_Crouch", Samus.instance.gameObject);
		Samus.instance.anim.CrossFade("Idle");
		Samus.instance.canJump = false;
		Samus.instance.canCover = false;
		InGameHUD.instance.enabled = true;
		// Destroys only the DataPoint component, not the GameObject it sits on.
		Destroy(dataPoint);
		StartCoroutine(LaserSightTutorial());

	}

	
	void WiFi()
	{
		if(rat != null)
		{			
			Samus.instance.transferToNIS = true;
			StartCoroutine(KillRat());
			dataPoint.enabled = false;
		}
		else
		{
			OnScreenMessages.ShowText(Strings.IveAlreadyDoneThat);
			
		}
	}

	IEnumerator KillRat()
	{
		Samus.instance.currentSpeed = 0;
		rat.Die();
		if(AudioWrapper.notUsingWwise)
			audio.Play();
		// The rat's death plays for 1.8 seconds before the light, particles and blood appear; the
		// light then stays on for 0.3 seconds as a flash.
		yield return new WaitForSeconds(1.8f);
		// Detached so that removing the former parent later cannot take this object with it.
		transform.parent = null;
		rat.enabled = false;
		myLight.enabled = true;
		ratRenderer.enabled = false;
		Instantiate(particle, particlePos.position, particlePos.rotation);
		Instantiate(blood, bloodPos.position, bloodPos.rotation);
		Instantiate(bloodMist, bloodMistPos.position, bloodMistPos.rotation);
		yield return new WaitForSeconds(0.3f);
		myLight.enabled = false;
		
		dataPoint.manualOverRide = false;
		ratDead = true;
		// Clears the transferToNIS flag that WiFi set when the kill began and returns the player
		// to Idle.
		Samus.instance.transferToNIS = false;
		Samus.state = Samus.State.Idle;
	}
	
	IEnumerator LaserSightTutorial()
	{
		AudioWrapper.PostEvent("Area1_PickupWeapon", gameObject);
		
		yield return new WaitForSeconds(2.5f);
		TutorialMessages.DisplayMessage(Strings.YouHaveWeapon);
		yield return new WaitForSeconds(3f);
		TutorialMessages.Disable();
		Samus.instance.transferToNIS = false;
		// Waits one frame after clearing transferToNIS before switching to WeaponTutorial.
		yield return null;
		
		Samus.state = Samus.State.WeaponTutorial;
		TutorialMessages.DisplayMessage(Strings.WeaponTutorial1);
		TutorialMessages.DisplayMessage(Strings.WeaponTutorial2);
		TutorialMessages.DisplayMessage(Strings.WeaponTutorial3);
		while(!Inputs.IsHoldingFire())
		{
			yield return null;	
		}
		yield return new WaitForSeconds(1f);
		combatSpawner.Spawn();
		TutorialMessages.Disable();
		
		Samus.state = Samus.State.NIS;
		FullScreenTutorials.instance.Show(Strings.weaponCharge, Strings.weaponChargeTutorial);
		// GetKey is polled, so a key already held when this page appears ends the wait on its
		// first frame.
		while(!Inputs.GetKey(Inputs.keyActivate))
		{
			yield return null;	
		}
		
		Samus.state = Samus.State.WeaponTutorial;
		yield return new WaitForSeconds(0.5f);
		TutorialMessages.DisplayMessage(Strings.FlashlightTutorial1);
		TutorialMessages.DisplayMessage(Strings.FlashlightTutorial2);
		while(!Inputs.GetKey(Inputs.keyFlashlight))
		{
			yield return null;	
		}
		TutorialMessages.Disable();
		yield return new WaitForSeconds(1f);
		Samus.instance.transferToNIS = true;
		// Control stays under the transferToNIS flag set above until FullScreenTutorialCallBack
		// runs.
		FullScreenTutorials.instance.Show(Strings.flashLightLaserSight, Strings.laserSightTutorial, FullScreenTutorialCallBack);
		
		
	}
	
	void FullScreenTutorialCallBack()
	{
		Samus.instance.transferToNIS = false;
		Samus.state = Samus.State.Idle;	
		// The object joins the save list before Save, so the save that follows includes it.
		SaveManager.AddGameObjectToSaveList(gameObject);
		SaveManager.Save();
	}


	
	/// <summary>
	/// Rebuilds the post-pickup state directly instead of replaying the rat and tutorial sequence.
	/// </summary>
	public override void SaveManager_Load()
	{
		//Snap gun away
		gunRenderer.enabled = false;
		UserData.canShoot = true;
			
		//Snap hiddenpan out
		hiddenPan.transform.parent = null;
		// hiddenPan is unparented first so it survives if it sat under the parent destroyed below.
		// That Destroy also removes this object as its child, but Unity defers Destroy to the end
		// of the frame, so the spawner code still runs.
		hiddenPan.SetActive(true);
			
		//delete rat's nest
		Destroy(ratsNest);
		//Destroy the parent basically
		Destroy(transform.parent.gameObject);
			
		//Spawn first batch of combat
		if(combatSpawner)
		{
			combatSpawner.Spawn();
		}
		else
		{
			// A missing spawner is logged rather than dereferenced.
			Debug.Log ("Combat spawner was null");
		}
		
	}
}
