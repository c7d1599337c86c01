/*
 * Fills the player's glass jar from the dripping acid. A crouch animation holds at its midpoint
 * while the jar is shown, the GlassJar item is removed, and after the clip ends a SlugBlood jar
 * item is added. The object is added to the save list first, so on load SaveManager_Load gives the
 * filled jar back unless it was already used, then destroys this object.
 */
using UnityEngine;
using System.Collections;

public class DrippingAcid : InteractiveObject {

	// Classical stuff
	public GameObject jar;
	public Texture2D acidJar;

	public bool cheat = false; 

	private void Start () 
	{
		if (cheat)
		{
			Inventory.inventory.Add(new Item("SlugBlood", Strings.GlassJarBlood, "AcidJar", acidJar));
			Debug.LogWarning("Cheat called on acid pickup");
		}
	}
	
	public override IEnumerator Interact () 
	{
		AudioWrapper.PostEvent("Player_Crouch", Samus.instance.gameObject);
		Samus.instance.anim.CrossFade("PickUpCrouch", 0.2f);
		Samus.instance.anim["PickUpCrouch"].speed = 1.5f;
		while (Samus.instance.anim["PickUpCrouch"].normalizedTime < 0.5f)
			yield return null;
		
		Samus.instance.anim["PickUpCrouch"].speed = 0f;
		
		SaveManager.AddGameObjectToSaveList(gameObject);
		jar.SetActive(true);
		Inventory.Remove("GlassJar");

		yield return new WaitForSeconds(4f);
		
		Samus.instance.anim["PickUpCrouch"].speed = 1;
		
		yield return new WaitForSeconds(0.1f);
		
		jar.SetActive(false);
		
		// The crouch sound at 72 % marks the rise, and the item is added only after the clip has
		// fully ended.
		while (Samus.instance.anim["PickUpCrouch"].normalizedTime < 0.72f)
			yield return null;
		
		AudioWrapper.PostEvent("Player_Crouch", Samus.instance.gameObject);
		
		while (Samus.instance.anim.IsPlaying("PickUpCrouch"))
			yield return null;
		
		Inventory.inventory.Add(new Item("SlugBlood", Strings.GlassJarBlood, "AcidJar", acidJar));
	}
	
	public override void SaveManager_Load () 
	{
		if (!SaveManager.LoadHasUsedItem("HasUsedAcidJar")) 
			Inventory.inventory.Add(new Item("SlugBlood", Strings.GlassJarBlood, "AcidJar", acidJar));
		
		Destroy(gameObject);
	}
}
