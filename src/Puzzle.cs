using UnityEngine;

/// <summary>
/// The meaningful-experiences puzzle that scan mode shows; its object is active only while the
/// puzzle is open (ScanMode).
/// </summary>
public class Puzzle : MonoBehaviour {

	public static Puzzle instance;

	void Awake () {
		instance = this;
		// The scene holds the object active so that Awake runs; it stays hidden until puzzle mode.
		gameObject.SetActive(false);
	}
}
