using Gameplay.Damage;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Ship.Repair
{
    /// <summary>
    /// The breach as a spot of the hull that takes hits: once its points are gone it opens, a
    /// minor breach first and a major one if it is hit through again.
    /// </summary>
    public partial class HullBreach
    {
        [SerializeField]
        public float maxHp = 1f;
        public float hp = 1f;

        public float MaxHp => maxHp;

        /// <summary>
        /// The breach's condition: intact, minor or major.
        /// </summary>
        public BreachCondition Condition => _state != null ? _state.condition : BreachCondition.Intact;

        /// <summary>
        /// The fraction of the ship's hull points that repairing this breach gives back.
        /// </summary>
        public float DamageRepairPercent
        {
            get
            {
                if (_config == null)
                {
                    return 0f;
                }
                return (IsSmallBreach ? _config.damagePercentageRestoredFromMinorBreach : _config.damagePercentageRestoredFromMajorBreach) / 100f;
            }
        }

        /// <summary>
        /// The repairable share of the hull that this breach holds while it is open.
        /// </summary>
        public float Amount => CanTakeDamage ? DamageRepairPercent : 0f;

        public void ApplyHitDamage(float damage, OrbitObject source, DamageType damageType, Vector3 point, Quaternion rotation)
        {
            hp -= damage;
            if (hp > 0f)
            {
                return;
            }

            hp = maxHp;
            SetCondition(Condition == BreachCondition.Intact ? BreachCondition.Minor : BreachCondition.Major);
        }
    }
}
