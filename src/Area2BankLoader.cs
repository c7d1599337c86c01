/*
 * On Awake, requests nine named sound banks through AudioWrapper.LoadBank, overwriting the
 * returned id each time, then strips AudioSource components from the scene unless notUsingWwise is
 * set.
 */
using UnityEngine;

public class Area2BankLoader : MonoBehaviour {
void Awake()
{
uint bankId;
AudioWrapper.LoadBank("Area2.bnk", out bankId);
AudioWrapper.LoadBank("Player.bnk", out bankId);
AudioWrapper.LoadBank("DomDroid.bnk", out bankId);
AudioWrapper.LoadBank("ArmyRobot.bnk", out bankId);
AudioWrapper.LoadBank("UI.bnk", out bankId);
AudioWrapper.LoadBank("Generic.bnk", out bankId);
AudioWrapper.LoadBank("Mushroom.bnk", out bankId);
AudioWrapper.LoadBank("MBot.bnk", out bankId);
AudioWrapper.LoadBank("Slug.bnk", out bankId);
// Destroy on a component removes only the AudioSource and keeps its GameObject; FindObjectsOfType
// returns active objects only.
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
