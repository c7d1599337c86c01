using UnityEngine;

/// <summary>
/// The screen left on after the mainframe is wiped. It starts the escape music when it comes on,
/// and stops it when the end-boss sequence says it is no longer needed.
/// </summary>
public class AfterWipeScreen : MonoBehaviour {

	public static AfterWipeScreen instance;

	void Awake () {
		instance = this;
	}

	void Start () {
		AudioWrapper.PostEvent("Area2_MainframeEscape", gameObject);
	}

	public void MusicNoLongerNecessary () {
		AudioWrapper.PostEvent("Area2_MainframeEscapeStop", gameObject);
	}
}
