using UnityEngine;
/// <summary>
/// This class handles the ladder leading from the testing lab up to the civic area
/// </summary>
public class LadderClimberCivic : LadderClimber
{
    /// <summary>
    /// Plays the civic conversation once, after the first climb made while civic power is on.
    /// </summary>
    public override void EndClimbEvent ()
    {
        if(!UserData.hasSeenCivicPowerup && CivicPowerUp.powered)
        {
            UserData.hasSeenCivicPowerup = true;
            DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("Civic Area"), this);
        }
    }

    void DialogueEnd ()
    {
        Samus.state = Samus.State.Idle;
        Samus.instance.transferToNIS = false;
    }
}
