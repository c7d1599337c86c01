/*
 * Each frame converts the mouse position to a world point at a fixed depth from the main camera
 * and stores it in p.
 */
using UnityEngine;

public class PCMouseCursor : MonoBehaviour {

	public static PCMouseCursor instance;
	
	public Vector3 p;
	Vector2 mp;
	
	void Start () {
		instance = this;
	}
	
	void Update () {
		mp = Input.mousePosition;
		p = Camera.main.ScreenToWorldPoint(new Vector3(mp.x,mp.y,78.53169f));
	}
}
