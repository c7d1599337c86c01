/*
 * Marks this object to survive scene loads once it starts.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour {

	private void Start () 
	{
        DontDestroyOnLoad(this);
	}
}
