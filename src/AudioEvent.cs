using UnityEngine;

/// <summary>
/// Base class from which all audio events derive from.
/// </summary>
public class AudioEvent : MonoBehaviour {



    /// <summary>
    /// Empty by default; PostEvent calls this when the component already exists.
    /// </summary>
    public virtual void PlayEvent()
    {

    }
}
