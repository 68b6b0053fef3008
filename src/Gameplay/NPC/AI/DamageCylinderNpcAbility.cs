using SYSALIN.Client.Utils;
using SYSALIN.Space;
using Gameplay.Damage;
using Gameplay.Tags;
using Gameplay.Utilities;
using System;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// An NpcAbility that deals damage to ships in a specified shape centered around the NPC.
    /// </summary>
    [Serializable]
    public class DamageCylinderNpcAbility : BaseDurationAbility, IPhaseDrivenNpcAbility<PhaseDrivenCylinderData>, IDescriptiveModifierSource, IStatCollectionHolder
    {
        /// <summary>
        /// The amount of instant damage this ability deals.
        /// The damage is dealt at each PhaseDrivenCylinderData.InstantTimesToDealDamage interval.
        /// </summary>
        public ModifiableFloat InstantDamage;
        /// <summary>
        /// The amount of damage dealt each second by the residual damage.
        /// The residual damage is as long as this ability.
        /// It lasts for Duration seconds.
        /// If you want the ability to deal damage over a shorter amount of time, change the Duration, or reduce the number of PhaseDrivenCylinderData.InstantTimesToDealDamage.
        /// </summary>
        public ModifiableFloat ResidualDamage;
        /// <summary>
        /// The kind of damage type done by this ability.
        /// </summary>
        public DamageType DamageType;
        /// <summary>
        /// The cylinder height.
        /// </summary>
        public float Height;
        /// <summary>
        /// The modifiers applied while staying in the cylinder.
        /// </summary>
        public List<StatMod> ResidualAreaMods;
        /// <summary>
        /// Used to store all the different shapes this cylinder will morph into.
        /// </summary>
        [SerializeField]
        public List<PhaseDrivenCylinderData> phaseDrivenCylinderDatas;
        /// <summary>
        /// Used to store the current cylinder data with quik access.
        /// </summary>
        [NonSerialized]
        public DamageCylinderData CurrentCylinderData;

        public OrbitObject Target
        {
            get
            {
                return ai.CurrentTargetObject;
            }
        }
        /// <summary>
        /// Used to store a list of the different cylinders used at different phases of this ability.
        /// </summary>
        public List<PhaseDrivenCylinderData> PhasesData
        {
            get
            {
                return phaseDrivenCylinderDatas;
            }
        }
        public DataNetworkedPhase phaseData;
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
                return transform;
            }
        }
        public StatTagCollection Stats
        {
            get
            {
                return statCollection;
            }
        }
        public StatTagCollection residualDamageStatCollection;
        public float timeCounter;
        public bool targetIsStatModified;
        /// <inheritdoc cref="BaseNpcAbility.Initialize(NpcAI, int)"/>
        public override void Initialize(NpcAI ai, int index)
        {
            base.Initialize(ai, index);
        }
        /// <summary>
        /// Registers the stats.
        /// </summary>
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
                csTags = transform.GetComponents<CsTag>();
            npcEvent -= OnPostCooldown;
            npcEvent += OnPostCooldown;
            statCollection.AddOrReplace(ModifiableStatTag.Duration, this);
            this.RegisterWithParent();
        }
        /// <inheritdoc cref="BaseDurationAbility.OnAbilityActivated"/>
        public override void OnAbilityActivated()
        {
            base.OnAbilityActivated();
            // Every phase is checked on activation; a first morph whose delay exceeds the duration
            // throws, since that phase's instant damage could never land.
            for (int i = 0; i < phaseDrivenCylinderDatas.Count; i++)
            {
                if (phaseDrivenCylinderDatas[i].morphs[0].InstantDamageDelay > duration.RealworldTime)
                {
                    throw new Exception($"The instant damage delay is bigger than the duration of the cylinder. The damage will never be dealt.");
                }
                // Each phase's instant damage flag is reset so that every activation can deal its
                // instant hit once again.
                phaseDrivenCylinderDatas[i].DealtInstantDamage = false;
            }
        }
        /// <inheritdoc cref="BaseDurationAbility.OnAbilityDeactivated"/>
        public override void OnAbilityDeactivated()
        {
            base.OnAbilityDeactivated();
            CurrentCylinderData = null;
        }
        /// <summary>
        /// Gets the current cylinder data based on the elapsed time of the ability.
        /// </summary>
        /// <returns>The current phase data entry.</returns>
        public PhaseDrivenCylinderData GetCurrentPhaseData()
        {
            return phaseDrivenCylinderDatas[(int)_currentPhase];
        }
        /// <inheritdoc cref="BaseDurationAbility.OnAbilityStarted"/>
        public override void OnAbilityStarted()
        {
            timeCounter = 0f;
            //The first thing to figure out is the cylinder geometry.
            PhaseDrivenCylinderData currentPhaseData = GetCurrentPhaseData();

            // The morph is chosen from the ability's stat collection; when no modifier applies,
            // the phase's default morph is copied as it stands.
            int morphId = currentPhaseData.GetMorphIdFromModiciationStats(out bool takeDefaultValue, statCollection);
            if (takeDefaultValue)
            {
                CurrentCylinderData = new DamageCylinderData(currentPhaseData.morphs[morphId]);

            }
            else
            {
                List<PhaseDrivenCylinderData.MorphData> activeMorphs = currentPhaseData.MorphsData;
                CurrentCylinderData = new DamageCylinderData();
                float threshold = activeMorphs[morphId].CuttoffPodPercentage;
                // Below the morph's health cutoff the active morph radius is used, otherwise the
                // phase's base morph radius, so the cylinder changes size with the NPC's health.
                if (ai.GetHealthPercent() < threshold)
                {
                    CurrentCylinderData.Radius = activeMorphs[morphId].Radius;
                }
                else
                {
                    CurrentCylinderData.Radius = currentPhaseData.morphs[morphId].Radius;
                }

            }
            //Now we know which cylinder data is the active one.
            //Next are the residual damage modifiers.
            residualDamageStatCollection.Clear();
            foreach (StatMod mod in ResidualAreaMods)
            {
                //conditionally set them us instead
                int oldModId = mod.Id;
                // The mod's Id is temporarily replaced by the AI's modifier count so each added
                // modifier gets a fresh id, then restored so the shared asset keeps its own Id.
                mod.Id = ai.ModCount;
                bool conditionMet = true;
                if (mod.DynamicCondition != null)
                    conditionMet = mod.DynamicCondition.Passes();
                if (conditionMet)
                    ai.AddModifier(mod);
                mod.Id = oldModId;
            }

        }
        /// <inheritdoc cref="BaseDurationAbility.OnDisable"/>
        public override void OnDisable()
        {
            // Disabling runs the deactivation path directly and drops the cylinder data, so no
            // tick after re-enabling uses stale geometry.
            base.OnAbilityDeactivated();
            CurrentCylinderData = null;
        }
        /// <inheritdoc cref="BaseDurationAbility.OnTicked"/>
        public override void OnTicked()
        {
            // Only the owning client collects dirty stats for sending; remote copies discard their
            // pending phase data because they receive it in ReadData instead.
            if (!photonView.IsMine)
            {
                phaseData.Clear();
            }
            else
            {
                bool statInfoCleared = false;
                foreach (KeyValuePair<AffectableProperty, StatCollection.StatData> stat in ai.Stats)
                {
                    if (stat.Value.Dirty)
                    {
                        // The stat info is cleared before the first dirty stat of this tick is added,
                        // so every dirty stat found in this tick is kept for sending.
                        if (!statInfoCleared)
                        {
                            phaseData.statInfo.Clear();
                            statInfoCleared = true;
                        }
                        phaseData.statInfo.AddOrReplace(stat.Key, stat.Value);
                        // The dirty flag is reset as soon as the stat is queued, so the same
                        // change is not sent again on the next tick.
                        ai.Stats.SetDirty((AffectableProperty)stat.Key.id, false);
                    }

                }
            }
            // Ticks are scaled by the global time scale, so a slowed world also delays the instant
            // damage and stretches the one-second residual interval.
            timeCounter += Time.deltaTime * TimeScaleModifierManager.Instance.TimeScale;
            // With no target or outside an active cast there is nothing to measure against, so
            // damage evaluation stops here while the clock above keeps advancing.
            if (Target == null || CurrentCylinderData == null)
                return;
            //If the current phase contains an instant damage, we need to deal it at the correct moment.
            if (!phaseDrivenCylinderDatas[(int)_currentPhase].DealtInstantDamage)
            {
                if (phaseDrivenCylinderDatas[(int)_currentPhase].InstantDamageDelay <= timeCounter)
                {
                    //Instant damage to the current target affected.
                    EvaluateInstantDamageTarget(CurrentCylinderData);
                    phaseDrivenCylinderDatas[(int)_currentPhase].DealtInstantDamage = true;
                }
            }

            // Residual damage is only applied once at least one second of this ability's counter
            // has passed since the target's last hit; for example with a counter of 3.4 and a last
            // hit at 2.9 it is skipped.
            EvaluateResidualDamageTarget(CurrentCylinderData, timeCounter - Target.LastHitTime >= 1);

        }
        /// <summary>
        /// Evaluates whether the AI will deal instant damage to the player. If so it damages their NpcLogic.
        /// </summary>
        /// <param name="data">The cylinder data being evaluated.</param>
        public void EvaluateInstantDamageTarget(DamageCylinderData data)
        {
            float cylinderRadius = data.Radius;

            Transform cylinderTransform = transform;
            // The cylinder is cast along the transform's forward direction.
            Vector3 normalizedDirectionCylinderBeingCasted = cylinderTransform.forward;
            //Since it's a cylinder, the y's need to be ignored when calculating distances.
            //This is a bit weird because you'll always hit in instant damage whatever enters the cylinder in y, but it's evaluated separatly from residual damage.
            normalizedDirectionCylinderBeingCasted.y = 0f;
            //finally, check if the current target is within the cylinder
            if (IsTargetInCylinder(normalizedDirectionCylinderBeingCasted, cylinderRadius))
            {
                ModificationCondition conditionalStatMods = new ModificationCondition();
                ModificationCondition conditionalDamage = new ModificationCondition();
                conditionalDamage.Add(Target.GetComponent<TargetableTransform>().IsTargetable);
                conditionalStatMods.Add(Target.GetComponent<TargetableTransform>().IsTargetable);

                if (conditionalDamage.Passes())
                {
                    NpcLogic targetAi = Target.GetComponent<NpcLogic>();
                    if (targetAi != null)
                        targetAi.DealDamage(InstantDamage);
                }
            }
        }
        /// <summary>
        /// Evaluates whether the AI will deal residual damage to the target it is set for.
        /// </summary>
        /// <param name="data">The cylinder data being evaluated.</param>
        /// <param name="applyDamage">Whether to apply residual damage or not.</param>
        /// <returns>Whether the target is currently affected.</returns>
        public bool EvaluateResidualDamageTarget(DamageCylinderData data, bool applyDamage)
        {
            float cylinderRadius = data.Radius;

            Transform cylinderTransform = transform;
            Vector3 normalizedDirectionCylinderBeingCasted = cylinderTransform.forward;
            //Since it's a cylinder, the y's need to be ignored when calculating distances.
            //This is a bit weird because you'll always hit in instant damage whatever enters the cylinder in y, but it's evaluated separatly from residual damage.
            normalizedDirectionCylinderBeingCasted.y = 0f;
            //finally, check if the current target is within the cylinder
            if (IsTargetInCylinder(normalizedDirectionCylinderBeingCasted, cylinderRadius))
            {
                ModificationCondition conditionalStatMods = new ModificationCondition();
                ModificationCondition conditionalDamage = new ModificationCondition();
                conditionalDamage.Add(Target.GetComponent<TargetableTransform>().IsTargetable);
                conditionalStatMods.Add(Target.GetComponent<TargetableTransform>().IsTargetable);

                // Residual area mods are added to the target once per entry into the cylinder; the
                // flag prevents stacking them every tick.
                if (!targetIsStatModified)
                {
                    foreach (StatMod mod in ResidualAreaMods)
                    {
                        //conditionally set them us instead
                        int oldModId = mod.Id;
                        mod.Id = ai.ModCount;
                        bool conditionMet = true;
                        if (mod.DynamicCondition != null)
                            conditionMet = mod.DynamicCondition.Passes();
                        if (conditionMet && conditionalStatMods.Passes())
                            Target.AddModifier(mod);
                        mod.Id = oldModId;
                    }
                    targetIsStatModified = true;
                }
                else if (!conditionalStatMods.Passes() || !identity.ObserverIntersects(Target.Identity))
                {
                    Target.RemoveModifiers(ai);
                    targetIsStatModified = false;
                }

                if (conditionalDamage.Passes())
                {
                    // A target outside this NPC's observer set still counts as inside the
                    // cylinder, but no damage is dealt to it.
                    if (!identity.ObserverIntersects(Target.Identity))
                        return true;
                    NpcLogic targetAi = Target.GetComponent<NpcLogic>();
                    if (targetAi != null)
                    {
                        if (applyDamage)
                            targetAi.DealDamage(ResidualDamage);

                    }
                }
                return true;
            }
            if (targetIsStatModified)
            {
                Target.RemoveModifiers(ai);
                targetIsStatModified = false;
            }
            return false;
        }
        /// <summary>
        /// Determines whether target is within the cylinder.
        /// </summary>
        /// <param name="normalizedDirectionCylinderBeingCasted">The direction in which the cylinder is evaluating overlaps.</param>
        /// <param name="cylinderRadius">The radius of the cylinder.</param>
        /// <returns>Whether the target is within the cylinder.</returns>
        public bool IsTargetInCylinder(Vector3 normalizedDirectionCylinderBeingCasted, float cylinderRadius)
        {
            Transform cylinderTransform = transform;
            Vector3 normalizedDirectionTargetBeingCasted = (Target.transform.position - transform.position).normalized;
            normalizedDirectionTargetBeingCasted.y = 0f;
            // First, check if the current evaluation is pointing in the same direction as the cylinder.
            // If the direction it's pointing to doesn't coincide, then no need to raycast
            // It's already outside the cylinder.
            if (Vector3.Dot(normalizedDirectionCylinderBeingCasted, normalizedDirectionTargetBeingCasted) > 0)
            {
                // If by this point the evaluations input is in the cylinder direction, start evaluating the cylinder.
                // Since it's pong in the cylinders direction, just get the directional vector to measure the distance from the
                // player and the cylinders center.
                // Since the cylinder mesh is a full mesh cylinder (that has caps on top and bottom), the objects height
                // (y or UnityEngine.Vector3.Up) will never fall outside the cylinder.
                Vector3 measuredDistanceBetweenCenterCylinderAndTarget = cylinderTransform.position - Target.transform.position;
                measuredDistanceBetweenCenterCylinderAndTarget.y = 0f;
                // The whole horizontal offset is compared with the radius.
                float distanceBetweenOriginalEvaluatedPointAndProjectedOnSphere = Vector3.Magnitude(measuredDistanceBetweenCenterCylinderAndTarget);

                if (distanceBetweenOriginalEvaluatedPointAndProjectedOnSphere <= cylinderRadius)
                    return true;
            }
            return false;
        }
        /// <inheritdoc cref="BaseDurationAbility.WriteData(PhotonStream, PhotonMessageInfo)"/>
        public override void WriteData(PhotonStream stream, PhotonMessageInfo info)
        {
            base.WriteData(stream, info);
            List<DataNetworkedPhase.TargetStatInfo> values = phaseData.statInfo.Values;
            // The count goes first so ReadData knows how many five-value entries follow; the order
            // of fields here must match ReadData exactly.
            stream.SendNext(values.Count);
            foreach (DataNetworkedPhase.TargetStatInfo target in values)
            {
                stream.SendNext(target.affectableProperty);
                stream.SendNext(target.property);
                stream.SendNext(target.stat.MinimumValue);
                stream.SendNext(target.stat.MaximumValue);
                stream.SendNext(target.stat.Modifier);
            }
        }
        /// <inheritdoc cref="BaseDurationAbility.ReadData(PhotonStream, PhotonMessageInfo)"/>
        public override void ReadData(PhotonStream stream, PhotonMessageInfo info)
        {
            base.ReadData(stream, info);
            int valCount = (int)stream.ReceiveNext();
            for (int i = 0; i < valCount; i++)
            {
                AffectableProperty affectableProperty = (AffectableProperty)stream.ReceiveNext();
                ModifiableStatTag property = (ModifiableStatTag)stream.ReceiveNext();
                float minVal = (float)stream.ReceiveNext();
                float maxVal = (float)stream.ReceiveNext();
                float modifier = (float)stream.ReceiveNext();
                // An existing stat is updated in place, and an unknown one is created from the
                // received values.
                if (ai.Stats.ContainsKey((int)affectableProperty))
                {
                    ai.Stats.SetMinMaxModifier((int)affectableProperty, minVal, maxVal, modifier);
                }
                else
                {
                    ai.Stats.AddOrReplace(affectableProperty, new StatCollection.StatData(modifier, minVal, maxVal), true);
                }
            }
        }
        /// <inheritdoc cref="IDescriptiveModifierSource.GetHeader"/>
        public string GetHeader()
        {
            // The sprite tags are rich-text markup for the UI that shows this header.
            return name + "\n<sprite=3> Damage Cylinder Ability <sprite=3>";
        }
        /// <inheritdoc cref="IDescriptiveModifierSource.GetDescription"/>
        public string GetDescription()
        {
            return $"<color=green>Effects:";
        }
    }
}
