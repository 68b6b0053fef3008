using UnityEngine;

namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// A carryable that attaches to a weapon's mod socket and carries the mod it applies.
    /// </summary>
    public class CompositeWeaponAttachment : MonoBehaviour
    {
        [SerializeField] public CarryableMod config;

        public CarryableMod Config => config;
    }
}
