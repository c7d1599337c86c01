using UnityEngine;
using System.Collections;

/// <summary>
/// One of the slug queen's eggs. It registers with the queen and is destroyed by the first shot;
/// the queen counts the destroyed eggs (SlugQueen.EggDestroyed).
/// </summary>
public class SlugEgg : MonoBehaviour {

	public GameObject wholeEgg;
	public GameObject damagedEgg;

	bool destroyed;

	void Start () {
		SlugQueen.instance.RegisterEgg();
	}

	/// <summary>
	/// The data argument is not read; a hit always destroys the egg, and later hits do nothing.
	/// </summary>
	void BlasterHit (float[] data) {
		if (!destroyed) {
			EggReloadDamage();
			AudioWrapper.PostEvent("E2_5_EggDestroyed", gameObject);
			SlugQueen.instance.EggDestroyed();
		}
	}

	/// <summary>
	/// Shows the egg destroyed without telling the queen; SlugQueen.SaveManager_Load calls it for
	/// every egg, since any saved state of the queen comes after all eggs were destroyed.
	/// </summary>
	public void EggReloadDamage () {
		destroyed = true;
		wholeEgg.SetActive(false);
		damagedEgg.SetActive(true);
	}
}
