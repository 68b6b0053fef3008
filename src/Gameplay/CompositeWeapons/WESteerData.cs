/*
 * Weapon event data carrying a 2D steering delta.
 */
using UnityEngine;

namespace Gameplay.CompositeWeapons
{
    public class WESteerData
        : WeaponEventData
    {
        public Vector2 Delta;
    }
}
