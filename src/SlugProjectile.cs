/*
 * Acid projectile: any trigger contact removes its collider, hides the renderer and stops new
 * particle emission, then destroys the object two seconds later. A player hit sends HitBySlugAcid
 * with the impact position; other hits post a water or surface sound based on the other object's
 * name.
 */
using UnityEngine;
using System.Collections;

public class SlugProjectile : MonoBehaviour {

	public ParticleSystem[] systems;

	public Renderer ren;
	
	void OnTriggerEnter (Collider other) {
		if(other.tag == "PlayerController"){
			Destroy(collider);
			
			other.SendMessage("HitBySlugAcid", transform.position);
			
			ren.enabled = false;
			
			foreach(ParticleSystem sys in systems){
				sys.emissionRate = 0;
			}
			
			StartCoroutine( DestroyInABit() );
			
		}
		
		else{
			Destroy(collider);
			
			ren.enabled = false;
			
			foreach(ParticleSystem sys in systems){
				sys.emissionRate = 0;
			}
			
			if(other.gameObject.name == "SplashTrigger"){
				AudioWrapper.PostEvent("SlugProjectile_HitWater", gameObject );
			}
			else{
				AudioWrapper.PostEvent("SlugProjectile_HitSurface", gameObject );
			}
			
			StartCoroutine( DestroyInABit() );
		}
	}
	
	IEnumerator DestroyInABit(){
		yield return new WaitForSeconds( 2.0f );
		
		Destroy(gameObject);
	}
}
