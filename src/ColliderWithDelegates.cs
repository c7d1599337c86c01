using UnityEngine;
using Delegates;

/// <summary>
/// A trigger that hands its enter, exit and stay messages to whoever subscribed, so that one script
/// can listen to several zones (the stops of a ladder, the ends of a stair).
/// </summary>
public class ColliderWithDelegates : MonoBehaviour
{
    public ColliderDelegate Enter;
    public ColliderDelegate Exit;
    public ColliderDelegate Stay;

    void OnTriggerEnter(Collider other)
    {
        if (Enter != null)
        {
            Enter(other);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (Exit != null)
        {
            Exit(other);
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (Stay != null)
        {
            Stay(other);
        }
    }
}
