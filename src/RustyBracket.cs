/*
 * Collapse registers the bracket for save and runs CollapseMe, which plays the pipe animation and
 * particles, activates killTubeDP, sets the static smashed flag, removes the tube data point,
 * smoke, collider and DataPoint component, then destroys this object 3 seconds later. Loading a
 * save calls Collapse too, so a saved collapse replays in full.
 */
using UnityEngine;
using System.Collections;

public class RustyBracket : SavableObject {
    
    public static RustyBracket instance;
    /// <summary>
    /// Static and never set back to false in this class.
    /// </summary>
    public static bool hasBeenSmashed = false;
    public GameObject burningSmoke;
    public Animation pipeAnimation;
    public GameObject tubeDP;
    public GameObject particles1;
    public GameObject particles2;
    public Texture2D acidPicSmall;
    public GameObject acidParticle;
    public GameObject killTubeDP;
    public bool cheat;

    public void Start() {
        // Set in Start, so instance is null before this object's Start runs.
        instance = this;
        if(cheat) {
            Debug.LogWarning("Cheat called from rusty brace");
            Collapse();
        }
    }

    public void Collapse() {
        SaveManager.AddGameObjectToSaveList(gameObject);
        StartCoroutine(CollapseMe());
    }

    public override void SaveManager_Load() {
        Collapse();
    }

    public IEnumerator CollapseMe() {
        AudioWrapper.PostEvent("E2_2_KillTubeCollapse", gameObject);
        pipeAnimation.Play();
        particles1.SetActive(true);
        yield return new WaitForSeconds(0.3f);

        particles2.SetActive(true);
        killTubeDP.SetActive(true);
        
        hasBeenSmashed = true;
        Destroy(tubeDP);
        Destroy(burningSmoke);
        Destroy(collider);
        Destroy(GetComponent<DataPoint>());
        yield return new WaitForSeconds(3);
        Destroy(gameObject);
    }
}
