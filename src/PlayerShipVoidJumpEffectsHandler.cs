using UnityEngine;
using SYSALIN.Space.PlayerCharacter;
using SYSALIN.Game.Player.Ship;
using SYSALIN.Space;
using Gameplay.Utils;

public class PlayerShipVoidJumpEffectsHandler : MonoBehaviour
{

    /// <summary>
    /// Prefab holding the visual effects shown when the player ship void jumps.
    /// </summary>
    public GameObject VoidJumpEffectsPrefab;

}
