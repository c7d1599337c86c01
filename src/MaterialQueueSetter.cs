/*
 * Sets the render queue of each listed material to 3005 on start.
 */
using UnityEngine;

public class MaterialQueueSetter : MonoBehaviour {
	
	public Material[] envMats;

	// Use this for initialization
	void Start () {
		
		foreach(Material m in envMats){
			m.renderQueue = 3005;
		}
	}

}
