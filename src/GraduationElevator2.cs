/*
 * After the ride, snaps the elevator back to startPosition and plays a timed scene lasting about
 * ten seconds. The camera moves to point, the droid and arid animations play, and the face glow on
 * the cached material drops to zero. The camera is then released, stuffToDestroy is destroyed, and
 * MonologueEnd returns the player to idle facing 90.
 */
using UnityEngine;
using System.Collections;

public class GraduationElevator2 : GraduationElevator
{
	public Transform point;
	
	public Animation droidAnim;
	public Animation aridAnim;
	
	public Renderer ren;
	
	private Material aridMat;
	
	public GameObject[] stuffToDestroy;
	
	void Start()
	{
		aridMat = ren.material;
	}
	
	public override void EndEvent()
	{
		StartCoroutine(EndElevator2());
	}
	
	IEnumerator EndElevator2()
	{
		elevator.position = startPosition.position;
			
			yield return new WaitForSeconds(1);
			
			Samus.instance.CameraTriggerEntered(point.position, true, true,false);
			
			yield return new WaitForSeconds(2);
			
			droidAnim.Play();
			aridAnim.Play();
			
			yield return new WaitForSeconds(3);
			
			aridMat.SetFloat("_FaceGlowIntensity", 0);
			
			yield return new WaitForSeconds(2);
			
			Samus.facingLeft = false;
			Samus.instance.CameraTriggerExited();
			
			yield return new WaitForSeconds(2);
			
			foreach (GameObject go in stuffToDestroy)
			{
				Destroy (go);
			}
			
			MonologueEnd();
	}
	
	void MonologueEnd()
	{
		Samus.instance.anim.Play("Idle");
		Samus.state = Samus.State.Idle;
		Samus.instance.transferToNIS = false;
		Samus.instance.charTransform.eulerAngles = new Vector3(0,90,0);
	}
}
