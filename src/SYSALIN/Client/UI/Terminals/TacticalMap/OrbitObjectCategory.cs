/*
 * Tactical map categories with explicit values 0 to 13; None is 0, the default. Unity stores enum
 * fields by number, so renumbering would change what saved data means.
 */
using System;
using Opsive.UltimateCharacterController.Items.Actions;
using UnityEngine.Serialization;

namespace SYSALIN.Client.UI.Terminals.TacticalMap
{
    [Serializable]
    public enum OrbitObjectCategory
    {
        None = 0,
        PlayerShip = 1,
        Carryable = 2,
        Projectile = 3,
        NeutralSpaceCraft = 4,
        FriendlySpaceCraft = 5,
        HostileDrone = 6,
        HostileProximityMine = 7,
        HostileSpaceCraft = 8,
        HostileSwarm = 9,
        HostileTurret = 10,
        Player = 11,
        NeutralTurret = 12,
        FriendlyTurret = 13
    }
}
