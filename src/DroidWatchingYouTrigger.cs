/*
 * One-shot trigger: the first player entry posts the named audio event, plays every target
 * animation, turns on the jump particles after delay seconds and adds itself to the save list.
 * Loading that save destroys the targets' objects, the particles and this trigger.
 */
using UnityEngine;
using System.Collections;

public class DroidWatchingYouTrigger : SavableObject {
	
	public Animation[] targets;
	public GameObject[] jumpParticles;
	public float delay = 1.1f;
	public bool entered;
	public string WwiseEventName;
	public GameObject soundEmittPoint;
		
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "PlayerController")
		{
			if(!entered)
			{
				// Set before anything else so later entries skip the whole sequence.
				entered = true;

                AudioWrapper.PostEvent(WwiseEventName, soundEmittPoint);

                foreach (Animation a in targets)
                {
                    a.Play();
                }
                StartCoroutine(TriggerParticles());
                SaveManager.AddGameObjectToSaveList(gameObject);
            }
		}
	}
	
	IEnumerator TriggerParticles()
	{
		yield return new WaitForSeconds(delay);
		
		foreach(GameObject g in jumpParticles)
		{
			g.SetActive(true);
		}
	}

    public override void SaveManager_Load()
    {
        foreach (Animation a in targets)
        {
            Destroy(a.gameObject);
        }
        foreach (GameObject g in jumpParticles)
        {
            Destroy(g);
        }

        Destroy(gameObject);
    }
}
