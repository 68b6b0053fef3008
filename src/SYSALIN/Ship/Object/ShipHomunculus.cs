using SYSALIN.Objects;
using UnityEngine;

namespace SYSALIN.Ship.Object
{
    /// <summary>
    /// The ship's homunculus as a lifeform: it names itself a homunculus and keeps the carryable
    /// it sits in (the one on its own object or above it, unless set).
    /// </summary>
    public class ShipHomunculus : MonoBehaviour, ILifeform
    {
        [SerializeField] public CarryableObject carryable;

        public ILifeformParameters Parameters { get; set; }

        public LifeState State { get; set; } = LifeState.Alive;

        public CarryableObject carryableObject => carryable != null ? carryable : GetComponentInParent<CarryableObject>();

        public IdentityType GetIdentityType() => IdentityType.Homunculus;
    }
}
