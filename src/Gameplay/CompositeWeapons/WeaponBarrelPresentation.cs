using UnityEngine;

namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// How one barrel slot of an older weapon looks: the barrel prefab it is built from.
    /// </summary>
    public class WeaponBarrelPresentation : MonoBehaviour
    {
        public WeaponBarrelBase ElementPrefab;
    }
}
