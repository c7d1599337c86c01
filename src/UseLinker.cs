/*
 * Relays a Used call by sending the configured message to every target.
 */
using UnityEngine;
public class UseLinker : MonoBehaviour
{
    public GameObject[] targets;
	public string message;

	void Used()
	{
		foreach (GameObject g in targets)
			g.SendMessage(message);
	}
}
