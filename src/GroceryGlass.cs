using UnityEngine;
using System.Collections;

/// <summary>
/// Class that handles the breaking of the glass between the corpse outside the store and the bloomin' little zoomer in the break room
/// </summary>
public class GroceryGlass : MonoBehaviour
{
    public static GroceryGlass instance;
    /// <summary>
    /// The original glass mesh that causes the checkerboard pattern when opaque
    /// </summary>
    public GameObject glassPlaneMesh;
    
    /// <summary>
    /// The western wall that is normally opaque when the player is inside the break room
    /// </summary>
    public GameObject opaqueWall;
    
    /// <summary>
    /// The shattered glass flypast prefab instance.
    /// </summary>
    public GameObject shatter;
    
    public GameObject mainEvent;
    
    /// <summary>
    /// The corpse's animation. The corpse falls and she lays dead in the glass
    /// </summary>
    public Animation corpse;
    
    /// <summary>
    /// The data point that appears when aiming at the window.
    /// </summary>
    public GameObject glassDP;
    
    /// <summary>
    /// These are the corpse's data points once she's dead.
    /// </summary>
    public GameObject corpseDP1;
    
    /// <summary>
    /// This trigger enables the flashback monologue when you jump off the building and look up at the window. It's toggeled when the window breaks
    /// </summary>
    public GameObject howDidYouGetHereTrigger;
    
    /// <summary>
    /// Triggers that change the music state in certain areas
    /// </summary>
    public GameObject musicTriggers;

    void Awake ()
    {
        instance = this;
    }

    IEnumerator BlasterHit ()
    {
        AudioWrapper.PostEvent("E2_2_GlassWindowShot", gameObject);
        shatter.SetActive(true);
        Destroy(glassPlaneMesh);
        Destroy(opaqueWall);
        mainEvent.SetActive(true);
        // mainEvent is activated first so it can receive the message.
        mainEvent.SendMessage("SaveOnGlassBreak");
        AudioWrapper.SetMusicState("E2_Music", "Dom_OutsideGrocery");
        musicTriggers.SetActive(true);
        Destroy(glassDP);
        corpseDP1.SetActive(true);
        corpse.Play("fall");
        howDidYouGetHereTrigger.SetActive(true);
        // The collider is removed at once so further shots do not run this coroutine again.
        Destroy(collider);
        // The total delay is 4.5 s before the glass object is removed.
        yield return new WaitForSeconds(1);
        yield return new WaitForSeconds(3);
        yield return new WaitForSeconds(0.5f);
        Destroy(gameObject);
    }

    /// <summary>
    /// Load path: the same end state as BlasterHit without the sound, shatter or music change.
    /// Optional references are null-checked.
    /// </summary>
    public void ReloadGlassBreak ()
    {
        if(musicTriggers)
        {
            musicTriggers.SetActive(true);
        }

        Destroy(glassPlaneMesh);
        Destroy(opaqueWall);
        corpse.Play("fall");
        corpseDP1.SetActive(true);
        mainEvent.SetActive(true);      
        Destroy(glassDP);
        Destroy(collider);

        if(howDidYouGetHereTrigger)
        {
            howDidYouGetHereTrigger.SetActive(true);
        }
    }
}
