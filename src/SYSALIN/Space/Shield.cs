/*
 * A destroyable shield component on a ship whose HP, maximum HP and restore delay come from the
 * parent object's stats, and whose recharge runs on a repeating scheduler. StartShieldReboot
 * reports the restore delay through OnShieldRebooting and schedules GenerateShield after that
 * delay. GenerateShield builds a list of shrinking HP increments in Deltas and registers
 * ShieldGenerationTick, which applies one increment per call until the target fraction is reached
 * and then switches generation off. Start can override HP and delays from the owner's Photon
 * custom properties. Invulnerability multiplies the restore delay by zero.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Ship.Modules;
using Gameplay.Utilities;
using Photon.Pun;
using UnityEngine;
using UnityEngine.Events;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace SYSALIN.Space
{
    public partial class Shield : DestroyableComponent
    {
        /// <summary>
        /// Generation is on when Value &gt; 0. EnableShield sets it to 1 through a modifier,
        /// ShieldGenerationTick sets it to 0 when done, and Start can replace it with a new
        /// ModifiableInt(0).
        /// </summary>
        public ModifiableInt ShieldGenerationEnabled;
        /// <summary>
        /// A value of 1 zeroes the restore delay. EnemyShieldFX treats any non-zero value as
        /// invulnerable.
        /// </summary>
        public ModifiableInt Invulnerability;
        /// <summary>
        /// Applied as a flat modifier of Max(0, value), so the default of -1 adds nothing.
        /// </summary>
        public float ShieldRestoreDelayOverride = -1;
        /// <summary>
        /// Fraction of MaxShieldHp that a recharge restores; for example, 0.5 on a 200 HP shield
        /// targets 100. With the default of -1 the target is negative, so GenerateShield normally
        /// finds nothing to add.
        /// </summary>
        public float NormalizedPercentHPOnRechargeOverride = -1;
        /// <summary>
        /// Plain delegates. EnemyShieldFX invokes OnShieldGenerated directly, and
        /// OnShieldDestroyedInternal invokes OnShieldDestroyed.
        /// </summary>
        public Action OnShieldGenerated;
        public Action OnShieldDestroyed;
        public Action<int> OnShieldRebooting;

        /// <summary>
        /// Cancelled by ShieldGenerationTick when the target is reached. When its repeating flag is
        /// set, ticks add no HP.
        /// </summary>
        public RepeatEventScheduler.RepeatEventHandle shieldRechargeHandle;
        /// <summary>
        /// Photon server time in milliseconds. GenerateShield waits until SHIELD_ACTIVE_VFX_DELAY
        /// has passed since this time.
        /// </summary>
        public int timeStampLastHit;

        public RepeatEventScheduler.RepeatEventHandle shieldRegenHandle;
        public float normalizedHpRegenPerTick;
        /// <summary>
        /// Base value from the stats' generator downtime plus the flat override. Its Value is the
        /// delay used for reboot scheduling.
        /// </summary>
        public ModifiableFloat shieldRestoreDelay;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Awake()
        {
            base.Awake();
            // Requires a parent transform, since the log reads its name.
            Debug_PhotonNetwork.LogSomething($"Sheild awake on {transform.parent.name}");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnParentStatsLoaded()
        {
            base.OnParentStatsLoaded();

            shieldRestoreDelay = new ModifiableFloat(parentObject.StatsPackage.ShieldGeneratorDowntime);
            shieldRestoreDelay.AddModifier("ShieldRestoreDelay", ModifierType.Flat, Mathf.Max(0f, ShieldRestoreDelayOverride),
                shieldRestoreDelay.PermanentMods, 0, false);
            // This int property takes the raw downtime, truncated, while shieldRestoreDelay above
            // also carries the override.
            ShieldRestoreDelay = (int)parentObject.StatsPackage.ShieldGeneratorDowntime;
            // The shield starts at full HP.
            Currenthp = (int)parentObject.StatsPackage.MaxShieldHP;
            MaxHp = (int)parentObject.StatsPackage.MaxShieldHP;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void RegisterStats()
        {
            // Loads stats immediately only if the parent has already finalized them.
            if (parentObject.StatsFinalized)
            {
                OnParentStatsLoaded();
            }
        }

        /// <summary>
        /// Overridden with an empty body, so in this class health is set only by
        /// OnParentStatsLoaded and Start.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void InitializeHealth()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnEnable()
        {
            base.OnEnable();
            RegisterShieldListeners();

            SetShieldState();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnDisable()
        {
            // Removes the listeners that UnregisterStats handles.
            UnregisterStats();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start()
        {
            Debug_PhotonNetwork.LogSomething("Shield registered with currenthp "+Currenthp + " and shield restore delay "+shieldRestoreDelay);
            // With no owner, the values from OnParentStatsLoaded are kept and only logged.
            if (PhotonView.Get(this).Owner == null)
            {
                Debug_Client.LogSomething("Shield registered with current hp " + Currenthp +
                                          " and shield restore delay " + shieldRestoreDelay + " and shield recharge delay "+ShieldRechargeDelay);
                return;
            }
                
            // A missing entry, or one that is not a Hashtable, becomes an empty table, and nothing
            // below changes.
            var hashData = PhotonView.Get(this).Owner.CustomProperties[NetworkConstants.ACTORDATA_PARAM_1] as Hashtable ?? new Hashtable();
            if (hashData.ContainsKey(NetworkConstants.ACTORDATA_PARAM_2))
            {
                // Unboxing requires exact stored types: a bool here and ints below. PARAM_4 is
                // stored as an int and then widened to float.
                if (((bool)hashData[NetworkConstants.ACTORDATA_PARAM_2]) == true)
                {
                    int shieldCurrentHP = (int)hashData[NetworkConstants.ACTORDATA_PARAM_3];
                    float shieldRestoreDelayOverride = (float)(int)hashData[NetworkConstants.ACTORDATA_PARAM_4];
                    int shieldRechargeDelayOverride = (int)hashData[NetworkConstants.ACTORDATA_PARAM_5];

                    Currenthp = shieldCurrentHP;
                    ShieldRechargeDelay = shieldRechargeDelayOverride;
                    if (shieldRechargeDelayOverride <= 0)
                    {
                        // A recharge delay of zero or less marks the handle as repeating, which
                        // makes ShieldGenerationTick skip adding HP.
                        shieldRechargeHandle.repeating = true;
                    }
                    
                    shieldRestoreDelay = new ModifiableFloat(parentObject.StatsPackage.ShieldGeneratorDowntime);
                    shieldRestoreDelay.AddModifier("ShieldRestoreDelay", ModifierType.Flat, Mathf.Max(0f, shieldRestoreDelayOverride),
                        shieldRestoreDelay.PermanentMods, 0, false);
                    
                    MaxHp = (int)parentObject.StatsPackage.MaxShieldHP;
                    // Both branches replace the generation flag with a fresh instance set to 0,
                    // leaving generation off.
                    ShieldGenerationEnabled = new ModifiableInt(0);
                }
                else
                {
                    ShieldGenerationEnabled = new ModifiableInt(0);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UnregisterStats()
        {
            // Each object is checked for null, since Start and OnParentStatsLoaded may not have
            // created it.
            if (currentHPModifiable != null)
            {
                currentHPModifiable.OnValueChanged.RemoveListener(OnCurrentHPChanged);
            }

            if (ShieldGenerationEnabled != null)
            {
                ShieldGenerationEnabled.OnValueChanged.RemoveListener(OnShieldGenerateToggled);
            }

            if (Invulnerability != null)
            {
                Invulnerability.OnValueChanged.RemoveListener(OnInvulnerabilityChanged);
            }
            
            if (shieldRestoreDelay != null)
            {
                shieldRestoreDelay.OnValueChanged.RemoveListener(OnRestoreDelayChanged);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnHitPointsChanged(float previousHp, float newHp)
        {
            //  some health was restored
            if (newHp > previousHp)
            {
                // Only a rise in HP updates the timestamp. ShipHit updates it on damage.
                timeStampLastHit = PhotonNetwork.ServerTimestamp;
            }

            Currenthp = newHp;
            parentObject.SetSynchedState();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnInvulnerabilityChanged()
        {
            // Only exactly 1 adds the zero multiplier, and any other value removes it. A zero
            // delay makes GenerateShield keep the current HP instead of resetting it to 0.
            if (Invulnerability.Value == 1)
            {
                shieldRestoreDelay.AddModifier("ShieldDowntimeInvulnerability", ModifierType.Multiply, 0,
                    shieldRestoreDelay.PermanentMods);
            }
            else
            {
                shieldRestoreDelay.Remove("ShieldDowntimeInvulnerability");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EnableShield()
        {
            // The Set modifier is keyed by the stats' shield source, and ShieldGenerationEnabled
            // must already exist.
            ShieldGenerationEnabled.AddModifier(parentObject.StatsPackage.ShieldSource,
                ModifierType.Set, 1, ShieldGenerationEnabled.PermanentMods);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnShieldDestroyedInternal(DestroyableComponent destroyableComponent)
        {
            if (OnShieldDestroyed != null)
            {
                OnShieldDestroyed();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GenerateShield()
        {
            // Does nothing unless generation is enabled. A null flag counts as disabled.
            if (ShieldGenerationEnabled != null && ShieldGenerationEnabled.Value > 0)
            {
                normalizedHpRegenPerTick = NormalizedPercentHPOnRechargeOverride;
                // Truncated to an int, so a MaxShieldHp of 199 with 0.5 gives 99.
                int target = (int)(MaxShieldHp * NormalizedPercentHPOnRechargeOverride);

                Deltas.Clear();
                float optional = ShipConstants.SHIELD_ACTIVE_VFX_DELAY / 1000f;
                int timestampLastHitMilliseconds = timeStampLastHit + (int)(optional * 1000);
                // Within the VFX delay after the last hit, GenerateShield reschedules itself with
                // that delay in seconds and returns with Deltas empty. For example, a hit at 10000
                // with a 500 ms delay keeps it retrying until server time 10500.
                if (PhotonNetwork.ServerTimestamp < timestampLastHitMilliseconds)
                {
                    // Reschedules shield generation to enable visual shield effect 
                    GameDef.GameActions.Schedule(0,
                        optional,
                        GenerateShield,
                        null);

                    return;
                }

                if (parentObject.StatsPackage != null)
                    if (parentObject.LotStats != null)
                        if (parentObject.LotStats["Chubbification"] != null)
                        {
                            // Adds a percentage of MaxShieldHp taken from the LotStats entry's
                            // ModValue plus BaseStat. For example, 200 × (10 + 5) / 100 = 30.
                            target += (int)(MaxShieldHp *
                                            ((parentObject.LotStats["Chubbification"].ModValue + parentObject
                                                .LotStats["Chubbification"].BaseStat) / 100f));
                        }
                
                float initDelta = target - currenthp;

                // A shield already at or above the target gets no recharge event.
                if (initDelta <= 0)
                {
                    return;
                }

                var steps = ShipConstants.SHIELD_RECHARGE_SECONDS / ShipConstants.SHIELD_RECHARGE_DELAY;

                // Generates the ease-out recharge steps
                int amount = Mathf.Max(1, Mathf.FloorToInt(initDelta / steps));
                int runningTotal = 0;
                int runningComplement = 0;
                // Each pass adds exactly amount to runningTotal + runningComplement, so the loop
                // makes ceil(initDelta / amount) entries. With 100 and 10, that is 10 entries.
                while (runningTotal + runningComplement < initDelta)
                {
                    float reverseCurveValue = Mathf.Abs(runningTotal - initDelta);
                    float percentileValue = reverseCurveValue / initDelta;
                    // This is p × (2 − p), where p is the remaining fraction. p = 1 gives a full
                    // step of 10, then p = 0.9 gives floor(9.9) = 9, so the steps shrink as HP
                    // fills.
                    float easeOutValue = -(percentileValue * (percentileValue - 2));
                    int delta = Mathf.FloorToInt(amount * easeOutValue);

                    Deltas.Add(delta);

                    runningTotal += delta;
                    // Calculates the remainder that is needed to still get to the target
                    runningComplement += amount - delta;
                }

                // Corrects any imbalance from the algorithm
                int leftover = Mathf.FloorToInt(initDelta) - runningTotal;

                if (leftover != 0 && Deltas.Count > 0)
                {
                    Deltas[Deltas.Count - 1] += leftover;
                }

                // create recharge repeat event based on the generated values and set the health of the shield to 0 to prepare it for it
                shieldRechargeHandle = RepeatEventScheduler.Instance.AddRepeatingEvent(
                    ShipConstants.SHIELD_DOWNTIME_NORMAL,
                    ShipConstants.SHIELD_RECHARGE_DELAY,
                    ShieldGenerationTick, 0, Deltas.Count);

                // A zero delay, as under invulnerability, restarts the handle's index and keeps
                // the current HP. Otherwise HP drops to 0 before the recharge begins.
                if (shieldRestoreDelay.Value <= 0)
                {
                    shieldRechargeHandle.executionIndex = 0;
                }
                else
                {
                    Currenthp = 0;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartShieldReboot()
        {
            // Listeners receive the delay truncated to an int (2.7 becomes 2), while the schedule
            // uses the full float.
            OnShieldRebooting?.Invoke((int)shieldRestoreDelay.Value);
            GameDef.GameActions.Schedule(0, shieldRestoreDelay.Value, GenerateShield, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShieldGenerationTick()
        {
            if (shieldRechargeHandle != null)
            {
                // Stops once the rounded-up HP plus 1 reaches the target. For example, a target of
                // 100 with HP 99.2 gives 101. This call still applies its increment, capped by the
                // Min below.
                if (Mathf.CeilToInt(currenthp) + 1 >= MaxShieldHp * NormalizedPercentHPOnRechargeOverride)
                {
                    shieldRechargeHandle.canceled = true;
                    ShieldGenerationEnabled.Value = 0;
                    ShieldRechargeDelay = -1;
                }

                if (!shieldRechargeHandle.repeating)
                {
                    // When no increments remain, a tenth of max health is used. Either way, HP
                    // never exceeds the target.
                    Currenthp = (int)Mathf.Min(currenthp + (Deltas.Count > 0 ? Deltas[0] : GetMaxHealth() / 10),
                        MaxShieldHp * NormalizedPercentHPOnRechargeOverride);
                }

                if (Deltas.Count > 0)
                    Deltas.RemoveAt(0);
                return;
            }

            // Without a handle, queued increments are discarded.
            Deltas.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShipHit()
        {
            timeStampLastHit = PhotonNetwork.ServerTimestamp;
            // The delay becomes milliseconds, so 2.5 s becomes 2500. The callback reads the field
            // when it runs, so it cancels whichever handle is stored there at that time.
            shieldRegenHandle = RepeatEventScheduler.Instance.AddRepeatingEvent((int)(shieldRestoreDelay.Value * 1000),
                0, () => { shieldRegenHandle.canceled = true; }, 0, 0);
        }
    }
}
