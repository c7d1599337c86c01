using UnityEngine;
using System.Collections;

/// <summary>
/// Brings an area into view: FadeIn raises "_Modulator" on the materials of the renderers under
/// this object to 1 over fadeTime seconds.
/// </summary>
public class AreaFader : MonoBehaviour {

	public float fadeTime = 1f;

	IEnumerator FadeIn () {
		Renderer[] rens = GetComponentsInChildren<Renderer>();
		float alpha = 0f;
		while (alpha != 1f) {
			alpha = Mathf.MoveTowards(alpha, 1f, Time.deltaTime / fadeTime);
			foreach (Renderer r in rens) {
				r.material.SetFloat("_Modulator", alpha);
			}
			yield return null;
		}
	}
}
