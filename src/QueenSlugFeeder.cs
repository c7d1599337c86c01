using UnityEngine;
using System.Collections;

/// <summary>
/// Sends a slug of the fed colour crawling into the slug queen's mouth, where
/// SlugQueen.SlugEnteredMouth takes over. Feed returns at once; the queen's state changes later.
/// </summary>
public class QueenSlugFeeder : MonoBehaviour {

	public static QueenSlugFeeder instance;

	public Transform slug;
	public Animation anim;
	public Renderer ren;
	public Transform startPoint;
	public Transform mouthPoint;

	private Material myMat;

	private Color yellow = new Color(0.85f, 0.85f, 0.30f);
	private Color purple = new Color(0.545f, 0.313f, 0.933f);

	void Awake () {
		instance = this;
		myMat = ren.material;
	}

	/// <summary>
	/// color is "Purple", "Yellow" or "White"; any other colour crawls in white.
	/// </summary>
	public void Feed (string color) {
		StartCoroutine(CrawlIntoMouth(color));
	}

	private IEnumerator CrawlIntoMouth (string color) {
		if (color == "Purple")
			myMat.SetColor("_Tint", purple);
		else if (color == "Yellow")
			myMat.SetColor("_Tint", yellow);
		else
			myMat.SetColor("_Tint", Color.white);

		slug.position = startPoint.position;
		slug.gameObject.SetActive(true);
		anim.CrossFade("Crawl");
		AudioWrapper.PostEvent("Slug_Crawl", slug.gameObject);
		// Same crawl speed as the foraging slugs.
		while (slug.position != mouthPoint.position) {
			slug.position = Vector3.MoveTowards(slug.position, mouthPoint.position, Time.deltaTime * 1.5f);
			yield return null;
		}
		slug.gameObject.SetActive(false);
		SlugQueen.instance.StartCoroutine(SlugQueen.instance.SlugEnteredMouth(color));
	}
}
