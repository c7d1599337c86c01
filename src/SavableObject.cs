/*
 * Base component whose virtual load hooks and type query subclasses override.
 */
using UnityEngine;

public class SavableObject : MonoBehaviour {
	
	public virtual void SaveManager_Load() {}
	
	public virtual void SaveManager_Load(string arg) {}
	
	public virtual System.Type GetThisType()
    {  
        return GetType();  
    }
}
