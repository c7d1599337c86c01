using UnityEngine;

/// <summary>
/// Ceiling debris that the virus boss's ground pound shakes loose, one piece per call.
/// </summary>
public class BossCelingDebris : MonoBehaviour {

	public GameObject debris;
	public Transform[] spawnPoints;

	public void SpawnDebrisFromRandomPoint () {
		// Range(0, Length) with ints never returns Length, so every point can be picked.
		Transform point = spawnPoints[Random.Range(0, spawnPoints.Length)];
		Instantiate(debris, point.position, point.rotation);
	}
}
