using UnityEngine;

/// <summary>
/// The maintenance computer of the observation room. The scene holds its screen dark until the
/// lights get their power back (LightFlickerer.SetToFullBright calls PowerUp).
/// </summary>
public class ObservationMaintenenceComputer : MonoBehaviour {

	public Renderer compScreen;

	public void PowerUp () {
		compScreen.enabled = true;
	}
}
