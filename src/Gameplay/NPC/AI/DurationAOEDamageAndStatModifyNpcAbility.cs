using SYSALIN.Client.Utils;
using SYSALIN.Space;
using Gameplay.Damage;
using Gameplay.Tags;
using Gameplay.Utilities;
using UnityEngine;
using System;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// A DurationAOEStatModifyNpcAbility that also deals damage.
    /// </summary>
    [Serializable]
    public class DurationAOEDamageAndStatModifyNpcAbility : DurationAOEStatModifyNpcAbility, IStatCollectionHolder
    {
        /// <summary>
        /// The damage each target receives every second whilst in range.
        /// </summary>
        public ModifiableFloat DamagePerSecond;
        /// <summary>
        /// The kind of damage this ability deals.
        /// </summary>
        public DamageType DamageType;
        [SerializeField]
        public CsTag[] csTags;
        public CsTag[] CsTags
        {
            get
            {
                return csTags;
            }
        }
        public StatTagCollection statCollection;
        public Transform HolderTransform
        {
            get
            {
                return OverridenCallerTransform == null ? ControllerOwner.HullParent.transform : OverridenCallerTransform;
            }
        }
        /// <summary>
        /// Statistics associated with this object.
        /// </summary>
        public StatTagCollection Stats
        {
            get
            {
                return statCollection;
            }
        }
        public float timeCounter;

        /// <inheritdoc cref="BaseDurationAbility.OnEnable"/>
        public override void OnEnable()
        {
            base.OnEnable();
            RegisterStats();
        }
        /// <summary>
        /// Registers the stats.
        /// </summary>
        public void RegisterStats()
        {
            if (csTags == null)
                csTags = HolderTransform.GetComponents<CsTag>();
            npcEvent -= OnPostCooldown;
            npcEvent += OnPostCooldown;
            statCollection.AddOrReplace(ModifiableStatTag.Duration, this);
            this.RegisterWithParent();
        }

        /// <summary>
        /// The cooldown is over: the damage clock starts again from zero for the next cast.
        /// </summary>
        public void OnPostCooldown(BaseToggleableAbility ability)
        {
            timeCounter = 0f;
        }

        /// <inheritdoc cref="DurationAOEStatModifyNpcAbility.ApplyAdditionalEffectsToTarget(OrbitObject)"/>
        public override void ApplyAdditionalEffectsToTarget(OrbitObject candidateTarget)
        {
            // Only targetable candidates take damage; this runs before the stat-mod bookkeeping in
            // EvaluateTarget, so damage repeats on every evaluation while in range.
            ModificationCondition condition = new ModificationCondition();
            condition.Add(candidateTarget.GetComponent<TargetableTransform>().IsTargetable);
            NpcLogic _aiTarget = candidateTarget.GetComponent<NpcLogic>();
            if (_aiTarget)
            {
                // Damage is applied when the target carries players or this client is the master,
                // so NPC-only targets are hit once, by the master client.
                if (condition.Passes() && (candidateTarget.Identity.Players.Count > 0 || Photon.Pun.PhotonNetwork.IsMasterClient))
                    _aiTarget.DealDamage(DamagePerSecond);
            }
        }
    }
}
