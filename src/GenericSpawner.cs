/*
 * Instantiates each prefab in objs at the spawn point with the same index and can broadcast a
 * per-index message to it. It can then link the spawned EnemyBipedAI components as friends,
 * register them for aggro, and activate extra objects. A trigger entry spawns once, records this
 * object with SaveManager when destroyOnReload is set, and destroys it. On a save load,
 * SaveManager_Load destroys parent. The cheat flag spawns at Start and turns on the HUD and
 * shooting.
 */
using UnityEngine;

public class GenericSpawner : SavableObject {
	public GameObject[] objs;
	public Transform[] spawnPoints;
	public string[] spawnMessages;
	public bool cheat;
	GameObject spawnedObject;

	public bool destroyOnReload = true;
	public GameObject[] stuffToEnable;
	public bool linkFriends;
	public bool addAllToAudioWrapper;

	EnemyBipedAI[] spawnedBots;

	public GameObject parent;

	void Start () {
		if (cheat) {
			Debug.LogWarning("Cheat called from generic spawner on gameobject " + gameObject.name);
			Spawn();
			InGameHUD.instance.enabled = true;
			UserData.canShoot = true;
		}
	}

	public void Spawn () { 
		if (linkFriends || addAllToAudioWrapper) {
			// Sized to objs so that slots line up with spawn indices; a null prefab leaves its
			// slot null.
			spawnedBots = new EnemyBipedAI[objs.Length];
		}

		for (int i = 0; i < objs.Length; i++) {
			if (objs[i]) {
				spawnedObject = Instantiate(objs[i], spawnPoints[i].position, spawnPoints[i].rotation) as GameObject;
				// spawnMessages may be shorter than objs. Indices past its end, or empty strings,
				// get no message.
				if (spawnMessages.Length > i && spawnMessages[i] != string.Empty) {
					spawnedObject.BroadcastMessage(spawnMessages[i]);
				}
				if (linkFriends || addAllToAudioWrapper) {
					// Searches the spawned object and its children, so the AI does not have to sit
					// on the root.
					spawnedBots[i] = spawnedObject.GetComponentInChildren<EnemyBipedAI>();
				}
			}
		}

		if (linkFriends) {
			// Every spawned bot receives the same array, and that array includes the bot itself.
			GameObject[] friends = new GameObject[spawnedBots.Length];
			for (int i = 0; i < friends.Length; i++) {
				friends[i] = spawnedBots[i].gameObject;
			}
			
			foreach (EnemyBipedAI ai in spawnedBots) {
				ai.Init_SetFriends(friends);
			}
		}
		
		if (addAllToAudioWrapper) {
			foreach (EnemyBipedAI ai in spawnedBots) {
				ai.AddMeToAggroListManually();
			}
		}
		
		foreach (GameObject go in stuffToEnable) {
			go.SetActive(true);
		} 
	}

	void TriggerEntered () {
		Spawn ();
    	if (destroyOnReload) {
			Debug.Log ("adding to save : " + gameObject.name);
			SaveManager.AddGameObjectToSaveList (gameObject); 
    	}
        	// The spawner destroys itself after its first trigger, so it spawns only once.
        	Destroy (gameObject);   
	}

	public override void SaveManager_Load ( )
	{
		if (destroyOnReload) {
			Destroy (parent); 
		}
	}

}
