/*
 * Keeps one maintenance bot alive under this object: Spawn creates it at spawnPoint with the
 * shared targets, and the bot's death callback spawns a new one after two seconds.
 */
using UnityEngine;
using System.Collections;

public class MaintenenceBotSpawner : MonoBehaviour {
		
	public GameObject botPrefab;
	public Transform[] targets;
	public Transform spawnPoint;
	
	private bool spawned;
	
	public void Spawn()
	{
		if(!spawned)
		{
			spawned = true;
			GameObject go = Instantiate(botPrefab,spawnPoint.position,Quaternion.identity) as GameObject;
			go.GetComponent<MaintenenceBot>().onDeathDelegate += SpanwedBotWasDestroyed;
			go.GetComponent<MaintenenceBot>().targets = targets;
			go.transform.parent = transform;
		}
	}
	
	void SpanwedBotWasDestroyed()
	{
		StartCoroutine(SpawnOnDelay());
	}

	IEnumerator SpawnOnDelay()
	{
		yield return new WaitForSeconds(2);
		// Cleared only here, so extra Spawn calls while a bot exists do nothing.
		spawned = false;
		
		Spawn();
	}
		
		
}
