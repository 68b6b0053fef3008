/*
 * Ties one weapon stat kind to the modifiable value that adjusts it.
 */
using System;
using Gameplay.Utilities;
using UnityEngine;

namespace Gameplay.CompositeWeapons
{
    [Serializable]
    public class WeaponStat
    {
        public WeaponStatType StatType;
        public ModifiableFloat Modifier;
    }
}
