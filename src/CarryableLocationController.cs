/*
 * Sets up both look locations once at start, then refreshes only the player look location each
 * frame.
 */
using Opsive.Shared.Game;
using Opsive.Shared.Inventory;
using Opsive.Shared.StateSystem;
using Opsive.UltimateCharacterController.Character;
using Opsive.UltimateCharacterController.Character.Abilities;
using Opsive.UltimateCharacterController.Character.Abilities.Items;
using Opsive.UltimateCharacterController.FirstPersonController.Character;
using UnityEngine;

public partial class CarryableLocationController : MonoBehaviour
{
    public void Start()
    {
        UpdateLookLocation();

        UpdatePlayerLookLocation();
    }

    public void LateUpdate()
    {
        // LateUpdate runs after every Update in the frame.
        UpdatePlayerLookLocation();
    }
}
