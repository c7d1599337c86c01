/*
 * Switches an area from unpowered to powered by editing material assets. Start sets dim values,
 * and PowerUp sets bright ones, enables and destroys listed objects, starts the car animation and
 * sound loop, and raises the static powered flag. When loading is false, PowerUp also wraps the
 * change in a camera cutscene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CivicPowerUp : MonoBehaviour {

	public Material civicPilotLightMat;
	public Material industrialLightsMat;
	public Material civicTestSpeakerMat;
	public Material lampPostMat;
    public Animation carsAnimator;
	public GameObject[] stuffToActivate;
	public GameObject[] stuffToDestroy;
	public Transform camPoint;
	public Material powerGeneratorMat;
	public Material partyLamps;
    /// <summary>
    /// Nothing here sets it back to false, including Start.
    /// </summary>
    public static bool powered;
	public GameObject carsSoundPoint;

	public bool cheat;

	/// <summary>
	/// These Material references are edited directly rather than through a renderer, so every
	/// renderer sharing them goes dark. With cheat set, the area powers up as if loading and
	/// level-2 rewards are granted.
	/// </summary>
	void Start() {
		lampPostMat.SetColor("_EMIColor",Color.black);
		civicTestSpeakerMat.SetColor("_EMIColor",Color.black);
		industrialLightsMat.SetFloat("_multiplier",0.01f);
		civicPilotLightMat.SetFloat("_Modulator",0.005f);
		powerGeneratorMat.SetFloat("_Modulator", 0f);
		partyLamps.SetColor("_EMIColor",Color.black);
		if (cheat) {
			Debug.LogWarning("Cheat called on civic powerup");
			PowerUp(true);
			UserData.level2MeritPoints = 4;
			UserData.hasSemiAuto = true;
		}
	}

	public void PowerUp(bool loading) {
		StartCoroutine(PowerUpCoroutine(loading));
	}

	IEnumerator PowerUpCoroutine(bool loading) {
		if (!loading) {
			AudioWrapper.PostEvent("E2_3_PowerUp", gameObject);
			Samus.state = Samus.State.NIS;
			Samus.instance.CameraTriggerEntered(camPoint.position, true, true, false);
			yield return new WaitForSeconds(1.5f);
		}
		// Unity's truth test skips null or already destroyed entries in both loops.
		foreach (GameObject g in stuffToActivate) {
			if (g) {
				g.SetActive(true);
			}
		}
		foreach (GameObject g in stuffToDestroy) {
			if (g) {
				Destroy(g);
			}
		}
		powerGeneratorMat.SetFloat("_Modulator", 0.4f);
		civicPilotLightMat.SetFloat("_Modulator", 1f);
		industrialLightsMat.SetFloat("_multiplier", 1f);
		civicTestSpeakerMat.SetColor("_EMIColor",new Color(0.545f,0.105f,0.105f));
		lampPostMat.SetColor("_EMIColor",new Color(0.635f,0.858f,1f));
		partyLamps.SetColor("_EMIColor",new Color(0.254f,0.462f,0.6117f));
		AudioWrapper.PostEvent("E2_3_CarsLoop", carsSoundPoint);
        carsAnimator.Play();
        carsAnimator.playAutomatically = true;
		powered = true;
		// In the cutscene path, the camera is released 3 seconds after the change and idle control
		// returns 0.5 seconds later, 5 seconds in total with the opening wait.
		if (!loading) {
			yield return new WaitForSeconds(3f);
			Samus.instance.CameraTriggerExited();
			yield return new WaitForSeconds(0.5f);
			Samus.state = Samus.State.Idle;
		}
	}
}
