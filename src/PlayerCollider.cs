using UnityEngine;

/// <summary>
/// A trigger probe beside the player or a robot. It tells by tag what it touches: cover (collidingTag),
/// vertical cover ("VerticalCover") and ledges ("Edge"), and keeps the collider last touched so the
/// owner can read its place or its CoverSlotHolder.
/// </summary>
public class PlayerCollider : MonoBehaviour
{
    /// <summary>
    /// The tag that sets isColliding: "Cover" on the cover probes; the wall probes use the level's
    /// "GroundCollider".
    /// </summary>
    public string collidingTag = "Cover";
    public bool isColliding;
    public bool isVerticalColliding;
    public bool isEdgeColliding;
    /// <summary>
    /// Kept after leaving, since the owner still slides into place against it.
    /// </summary>
    public Collider otherCollider;
    public Collider otherEdgeCollider;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == collidingTag)
        {
            isColliding = true;
            otherCollider = other;
        }
        else if (other.tag == "VerticalCover")
        {
            isVerticalColliding = true;
            otherCollider = other;
        }
        else if (other.tag == "Edge")
        {
            isEdgeColliding = true;
            otherEdgeCollider = other;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == collidingTag)
        {
            isColliding = false;
        }
        else if (other.tag == "VerticalCover")
        {
            isVerticalColliding = false;
        }
        else if (other.tag == "Edge")
        {
            isEdgeColliding = false;
        }
    }
}
