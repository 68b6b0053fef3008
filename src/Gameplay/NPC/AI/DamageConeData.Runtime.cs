using System;
using System.Collections.Generic;
using Gameplay.Damage;
using Gameplay.Tags;
using Gameplay.Utilities;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// A cone as a phase describes it (angle, length, the mods it brings over its length) and as
    /// an ability casts it: its own stats, the damage it deals and where it stands.
    /// </summary>
    public partial class DamageConeData : IStatCollectionHolder
    {
        /// <summary>
        /// Seconds the phase of this cone lasts.
        /// </summary>
        public float PhaseChangeTime;

        /// <summary>
        /// Mods of the phase, spread evenly over its length: the first for the first part of the
        /// phase, the last for its end.
        /// </summary>
        public List<StatMod> statMods = new List<StatMod>();

        /// <summary>
        /// The cone's own stats; its DamageAngle stat sets the angle the cone is cast with.
        /// </summary>
        [NonSerialized]
        public StatTagCollection statCollection;

        /// <summary>
        /// The mods on what stands inside the cone.
        /// </summary>
        [NonSerialized]
        public StatTagCollection residualAreaCollection;

        [NonSerialized]
        public float InstantDamage;

        /// <summary>
        /// Damage per second to what stays inside the cone.
        /// </summary>
        [NonSerialized]
        public float ResidualTickDamage;

        [NonSerialized]
        public DamageType DamageType;

        /// <summary>
        /// Where the cone starts, the way it points and the radius of its base.
        /// </summary>
        [NonSerialized]
        public Vector3 Origin;
        [NonSerialized]
        public Vector3 Forward = Vector3.forward;
        [NonSerialized]
        public float Radius;

        /// <summary>
        /// The shown cone; null when the cone is not drawn.
        /// </summary>
        [NonSerialized]
        public GameObject ConeMesh;

        [NonSerialized]
        public bool IsMeshShown;

        public DamageConeData()
        {
            statCollection = new StatTagCollection(this);
        }

        /// <summary>
        /// The cone's shape as it is cast now.
        /// </summary>
        public DamageConeData ConeData => this;

        /// <summary>
        /// The direction to the target in the cone's own space, with the cone along +Z.
        /// </summary>
        public Vector3 directionToTarget => NormalizedDirectionConeBeingCasted;

        public StatTagCollection Stats => statCollection;

        public Transform HolderTransform => ConeMesh != null ? ConeMesh.transform : null;

        public CsTag[] CsTags => Array.Empty<CsTag>();

        /// <summary>
        /// The phase mod for the time the phase has run, in seconds; null without mods or once
        /// the phase's length is over.
        /// </summary>
        public StatMod GetActiveMod(float timeSincePhaseStart)
        {
            if (statMods == null || statMods.Count == 0 || timeSincePhaseStart < 0f)
            {
                return null;
            }

            if (PhaseChangeTime <= 0f)
            {
                return statMods[0];
            }

            if (timeSincePhaseStart >= PhaseChangeTime)
            {
                return null;
            }

            int index = (int)(timeSincePhaseStart / PhaseChangeTime * statMods.Count);
            return statMods[Mathf.Clamp(index, 0, statMods.Count - 1)];
        }

        /// <summary>
        /// Moves the cone that deals the damage: its origin, the way it points and its base
        /// radius; the angle follows the DamageAngle stat once a mod has set one.
        /// </summary>
        public void UpdatePositionData(Vector3 origin, float radius, Vector3 forward)
        {
            Origin = origin;
            Radius = radius;
            if (forward != Vector3.zero)
            {
                Forward = forward.normalized;
            }

            float angle = statCollection != null ? statCollection.DamageAngle : 0f;
            if (angle > 0f)
            {
                ConeAngle = angle;
            }
        }

        /// <summary>
        /// Moves the cone and the shown cone with it, and shows it.
        /// </summary>
        public void UpdatePositionDataPassive(Vector3 origin, float radius, Vector3 forward)
        {
            UpdatePositionData(origin, radius, forward);
            if (ConeMesh != null)
            {
                ConeMesh.transform.position = Origin;
                ConeMesh.transform.rotation = Quaternion.LookRotation(Forward);
            }
            ChangeMeshState(true);
        }

        /// <summary>
        /// Shows or hides the drawn cone.
        /// </summary>
        public void ChangeMeshState(bool shown)
        {
            IsMeshShown = shown;
            if (ConeMesh != null)
            {
                ConeMesh.SetActive(shown);
            }
        }
    }
}
