/*
 * Pairs a barrel asset reference with the way it is mirrored when shown.
 */
using UnityEngine;

namespace Gameplay.CompositeWeapons
{
    [System.Serializable]
    public struct WeaponBarrelDescription 
    {
        public ResourceAssets.WeaponBarrelRef BarrelElement;
        
        public WeaponBarrelPresentationType Type;
    }
}
