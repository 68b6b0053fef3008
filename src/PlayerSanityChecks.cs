using UnityEngine;

/// <summary>
/// Added to the local player only (see ClassAbilityManager); watches that the player's locomotion it was given stays set.
/// </summary>
public class PlayerSanityChecks : MonoBehaviour
{
    public CustomCharacterLocomotion locomotion;

    public void Start()
    {
        if (locomotion == null)
        {
            Debug.LogError("PlayerSanityChecks: the local player has no locomotion.");
        }
    }
}
