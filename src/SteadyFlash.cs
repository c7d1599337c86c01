/*
 * Endlessly hides then reshows every object in objs, waiting time seconds before each switch.
 */
using System.Collections;
using UnityEngine;

public class SteadyFlash : MonoBehaviour
{
	public GameObject[] objs;

	public float time;

	/// <summary>
	/// Returning IEnumerator makes Unity run Start as a coroutine.
	/// </summary>
	private IEnumerator Start()
	{
		while (true)
		{
			yield return new WaitForSeconds(time);
			foreach (GameObject obj in objs)
			{
				obj.SetActive(false);
			}
			yield return new WaitForSeconds(time);
			foreach (GameObject obj2 in objs)
			{
				obj2.SetActive(true);
			}
		}
	}
}
