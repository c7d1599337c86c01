/*
 * Restarts the material's movie texture from the beginning at start, and plays the attached audio
 * if it is enabled.
 */
using UnityEngine;

public class PlayMovieTexture : MonoBehaviour {
	// Use this for initialization
	void Start () {
        MovieTexture movie = renderer.material.mainTexture as MovieTexture;
 
        if (movie)  {
            movie.Stop();
            movie.Play();
        } 
		
		if (audio && audio.enabled){
			audio.Play();
		}
	}
	
	void TriggerExited () {
		
	}
}
