/*
 * On Awake, requests the Intro and UI banks through AudioWrapper.LoadBank, keeping no id.
 */
using UnityEngine;

public class IntroBankLoader : MonoBehaviour {

void Awake()
{
uint bankId;
AudioWrapper.LoadBank("Intro.bnk", out bankId);
AudioWrapper.LoadBank("UI.bnk", out bankId);
// Unless notUsingWwise is set, destroys every active AudioSource component, leaving GameObjects
// intact.
if(!AudioWrapper.notUsingWwise)
   {
   AudioSource[] sources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];

   foreach (AudioSource source in sources)
       {
       Destroy(source);
       }
   }
}
}
