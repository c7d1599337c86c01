using UnityEngine;

/// <summary>
/// Moves this object towards point at speed units a second while enabled. The scene leaves it off
/// until a script turns it on (the flies that follow the jar in FloatingDebris).
/// </summary>
public class MovetowardsPoint : MonoBehaviour
{
    public Transform point;
    public float speed = 1f;

    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, point.position, Time.deltaTime * speed);
    }
}
