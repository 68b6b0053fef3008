using UnityEngine;
using ResourceAssets;

using Gameplay.Carryables;
using SYSALIN.Ship.Abilities;

namespace SYSALIN.Ship.Object
{
    /// <summary>
    /// Distinct type so missile ammo can be told apart; adds no members.
    /// </summary>
    public class MissileAmmoContainer : AmmoContainer
    {
    }
}
