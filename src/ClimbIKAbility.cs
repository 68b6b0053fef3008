using Opsive.UltimateCharacterController.Character.Abilities;
using UnityEngine;

/// <summary>
/// Climbing with the limbs placed by IK. When a climb ends somewhere else than the character
/// stands, the position to put it at waits here until the movement takes it.
/// </summary>
public class ClimbIKAbility : Ability
{
    public bool resetClimbPosition;
    public Vector3 pendingClimbPosition;

    /// <summary>
    /// Asks for the character to be put at the position.
    /// </summary>
    public void RequestClimbPosition(Vector3 position)
    {
        pendingClimbPosition = position;
        resetClimbPosition = true;
    }

    /// <summary>
    /// True when a position waits to be taken.
    /// </summary>
    public bool ResetClimbPositionAccessor()
    {
        return resetClimbPosition;
    }

    /// <summary>
    /// Hands the waiting position over and clears the request.
    /// </summary>
    public Vector3 FlushClimbPosition()
    {
        resetClimbPosition = false;
        return pendingClimbPosition;
    }
}
