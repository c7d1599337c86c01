/*
 * On Awake, requests five named sound banks through AudioWrapper.LoadBank, keeping no id.
 */
using UnityEngine;

public class Area3BankLoader : MonoBehaviour {

void Awake()
{
uint bankId;
AudioWrapper.LoadBank("Area3.bnk", out bankId);
AudioWrapper.LoadBank("Player.bnk", out bankId);
AudioWrapper.LoadBank("ArmyRobot.bnk", out bankId);
AudioWrapper.LoadBank("UI.bnk", out bankId);
AudioWrapper.LoadBank("Generic.bnk", out bankId);
// Unless notUsingWwise is set, every active AudioSource component is destroyed, leaving its
// GameObject in place.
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
