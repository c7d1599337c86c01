/*
 * Spawns the falling dirt prefab at the entry point's position and rotation, reached through a
 * static instance set in Awake.
 */
using UnityEngine;

public class TriggeredParticles : MonoBehaviour {
	public static TriggeredParticles instance;
	public GameObject fallingDirt;
	public Transform entryPoint;

	void Awake() {
		instance = this;
	}

	public void PlayEntryPointDirt() {
		Instantiate(fallingDirt, entryPoint.position, entryPoint.rotation);
	}

}
