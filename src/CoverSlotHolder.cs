using UnityEngine;

/// <summary>
/// Carried by every piece of cover: one slot on each side, claimed by the player or a robot hiding
/// there, so two never hide on the same side and a vault knows whom it lands on.
/// </summary>
public class CoverSlotHolder : MonoBehaviour
{
    public MonoBehaviour leftSideOccupant;
    public MonoBehaviour rightSideOccupant;

    public bool leftSideFree
    {
        get { return leftSideOccupant == null; }
    }

    public bool rightSideFree
    {
        get { return rightSideOccupant == null; }
    }

    public void ClaimLeftSide(MonoBehaviour claimant)
    {
        leftSideOccupant = claimant;
    }

    public void ClaimRightSide(MonoBehaviour claimant)
    {
        rightSideOccupant = claimant;
    }

    /// <summary>
    /// Frees whichever side the claimant holds.
    /// </summary>
    public void ReleaseMyClaim(MonoBehaviour claimant)
    {
        if (leftSideOccupant == claimant)
        {
            leftSideOccupant = null;
        }
        if (rightSideOccupant == claimant)
        {
            rightSideOccupant = null;
        }
    }
}
