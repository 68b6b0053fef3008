/*
 * Rules that can hold back a spawner entry. Initialize binds each limiter to its SpawnerUnitEntry,
 * and IsLimitActive answers from that entry's state or from the room; the entry treats any active
 * limiter as a block. Comparison limiters use a bool to pick between at-most and greater-than
 * checks. One subclass also answers decision nodes, by default with the same IsLimitActive result.
 */
using System.Runtime.CompilerServices;
using Code.Utilities.Attributes;
using Code.Gameplay;

namespace Gameplay.NPC.AI
{
    [System.Serializable]
    public abstract class SpawnerUnitLimiter
    {
        /// <summary>
        /// Null until Initialize; the intensity, amount and cooldown checks read it, so they need
        /// Initialize first.
        /// </summary>
        public SpawnerUnitEntry UnitEntry;

        public abstract string ActionText();
        public abstract bool IsLimitActive();
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Initialize( SpawnerUnitEntry unitEntry )
        {
            UnitEntry = unitEntry;
        }
    }

    [System.Serializable]
    public abstract class SpawnerUnitDecisionNodeCompatibleLimiter : SpawnerUnitLimiter
    {
        /// <summary>
        /// The limiter's answer when a decision node asks: true while its limit holds.
        /// </summary>
        public virtual bool HandleDecision()
        {
            // Subclasses that do not override this give decision nodes the plain limit result.
            return IsLimitActive();
        }
    }
    
    [System.Serializable]
    public class SpawnerUnitTargetIntensityLimiter : SpawnerUnitLimiter
    {
        /// <summary>
        /// True makes the limit hold while intensity is at most value; false makes it hold while
        /// intensity is greater.
        /// </summary>
        [BoolToggleButtons("Less or Equal", "Greater")]
        [UnityEngine.SerializeField]
        public bool isLessOrEqual;
        [UnityEngine.SerializeField]
        public int value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ActionText()
        {
            return default;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool IsLimitActive()
        {
            // Example: value 10, intensity 10.0: held with isLessOrEqual true, free with it false.
            // The float intensity is compared against the int value.
            return isLessOrEqual
                ? UnitEntry.SpawnerTargetIntensity <= value
                : UnitEntry.SpawnerTargetIntensity > value;
        }
    }
    
    /// <summary>
    /// Limits by number of units of this entry, compared against value: it holds spawning back
    /// while that many are alive.
    /// </summary>
    [System.Serializable]
    public class SpawnerUnitAmountLimiter : SpawnerUnitLimiter
    {
        [UnityEngine.SerializeField]
        public int value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ActionText()
        {
            return default;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool IsLimitActive()
        {
            // Adds up the units of every tracked spawn. The entry drops units when they are
            // destroyed, so only units still alive are counted.
            int count = 0;
            foreach (var units in UnitEntry.ActiveUnits)
            {
                count += units.Count;
            }
            // Example: spawns of 3 and 2 units alive with value 5: held; with value 0 the limit
            // always holds.
            return count >= value;
        }
    }
    
    [System.Serializable]
    public class SpawnerUnitCooldownLimiter : SpawnerUnitLimiter
    {
        /// <summary>
        /// Cooldown length in seconds, counted from LastDeathTimeStamp on the owning entry.
        /// </summary>
        [UnityEngine.SerializeField]
        public int cooldown;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ActionText()
        {
            return default;
        }

        public bool IsOnCooldown
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A zero stamp means no death has been recorded yet, so there is no cooldown. The
                // server timestamp is in milliseconds, so cooldown is scaled by 1000. Example:
                // cooldown 30, death at 100000, now 120000: 20000 < 30000, so the cooldown holds
                // until 130000. Int subtraction keeps the difference right even when the timestamp
                // wraps.
                return UnitEntry.LastDeathTimeStamp != 0
                    && Photon.Pun.PhotonNetwork.ServerTimestamp - UnitEntry.LastDeathTimeStamp < cooldown * 1000;
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool IsLimitActive()
        {
            return IsOnCooldown;
        }
    }
    
    [System.Serializable]
    public class SpawnerUnitDifficultyModifierLimiter : SpawnerUnitLimiter
    {
        [BoolToggleButtons("IS", "IS NOT")]
        [UnityEngine.SerializeField]
        public bool boolModifier;
        [UnityEngine.SerializeField]
        public DifficultyModifier difficultyModifier;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ActionText()
        {
            return default;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool IsLimitActive()
        {
            return default;
        }
    }
    
    [System.Serializable]
    public class SpawnerUnitJumpCounterLimiter : SpawnerUnitLimiter
    {
        [BoolToggleButtons("Less or Equal", "Greater")]
        [UnityEngine.SerializeField]
        public bool isLessOrEqual;
        [UnityEngine.SerializeField]
        public int value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ActionText()
        {
            return default;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool IsLimitActive()
        {
            return default;
        }
    }
    
    [System.Serializable]
    public class SpawnerUnitSolarSystemLimiter : SpawnerUnitDecisionNodeCompatibleLimiter
    {
        [BoolToggleButtons("Is", "Is Not")]
        [UnityEngine.SerializeField]
        public bool isSolarSystem;
        [UnityEngine.SerializeField]
        public SolarSystem value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ActionText()
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool IsLimitActive()
        {
            return default;
        }
    }
    
    [System.Serializable]
    public class SpawnerUnitPlayerRankLimiter : SpawnerUnitDecisionNodeCompatibleLimiter
    {
        [BoolToggleButtons("Average", "Max")]
        [UnityEngine.SerializeField]
        public bool   useAverageRank;
        
        [BoolToggleButtons("Less or Equal", "Greater")]
        [UnityEngine.SerializeField]
        public bool isLessOrEqual;
        [UnityEngine.SerializeField]
        public int value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ActionText()
        {
            return default;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool IsLimitActive()
        {
            return default;
        }
    }
    
    /// <summary>
    /// doesn't work, use DecisionNodeConditionMainObjectiveCount for now
    /// </summary>
    [System.Serializable]
    [System.Obsolete("Doesn't work. Needs reimplementation for Endless Quest")]
    public class SpawnerUnitMainObjectiveCountLimiter : SpawnerUnitDecisionNodeCompatibleLimiter
    {
        [BoolToggleButtons("Completed", "Completed OR Failed")]
        [UnityEngine.SerializeField]
        public bool onlyCountCompleted;
        
        [BoolToggleButtons("Less or Equal", "Greater")]
        [UnityEngine.SerializeField]
        public bool isLessOrEqual;
        [UnityEngine.SerializeField]
        public int value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ActionText()
        {
            return default;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool IsLimitActive()
        {
            return default;
        }
    }
    
    [System.Serializable]
    public class SpawnerUnitPlayerAmountLimiter : SpawnerUnitDecisionNodeCompatibleLimiter
    {
        [BoolToggleButtons("Less or Equal", "Greater")]
        [UnityEngine.SerializeField]
        public bool isLessOrEqual;
        [UnityEngine.SerializeField]
        public int value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ActionText()
        {
            return default;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool IsLimitActive()
        {
            // Outside a room this counts as one player.
            int players = Photon.Pun.PhotonNetwork.CurrentRoom?.PlayerCount ?? 1;
            // Example: value 2 with isLessOrEqual true: held for 1 or 2 players, free at 3; with
            // it false, held only above 2.
            return isLessOrEqual ? players <= value : players > value;
        }
    }
}
