/*
 * Message types that carry one event's data to the AI's behaviours through HandleSignal. Each
 * signal holds just what its event needs: the target spotted, the source and damage of a hit, the
 * target of an aggression change, a position to investigate, a newly created unit, or a list of
 * available targets. One signal carries no data. Every constructor stores its arguments exactly as
 * given.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    [System.Serializable]
    public class SignalSignatureSpotted : BaseSignal
    {
        public OrbitObject Target;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SignalSignatureSpotted( OrbitObject target )
        {
            Target = target;
        }
    }
    
    [System.Serializable]
    public class SignalHitFromSource : BaseSignal
    {
        public OrbitObject Source;
        /// <summary>
        /// Damage of the hit exactly as passed in; the constructor does not check its range.
        /// </summary>
        public float       HitDamage;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SignalHitFromSource( OrbitObject source, float hitDamage )
        {
            Source = source;
            HitDamage = hitDamage;
        }
    }
    
    [System.Serializable]
    public class SignalAggressionChange : BaseSignal
    {
        public OrbitObject Target;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SignalAggressionChange( OrbitObject target )
        {
            Target = target;
        }
    }
    
    [System.Serializable]
    public class SignalInvestigationTargetDetected : BaseSignal
    {
        public Vector3 Position;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SignalInvestigationTargetDetected( Vector3 pos )
        {
            Position = pos;
        }
    }
    
    [System.Serializable]
    public class SignalUnitCreated : BaseSignal
    {
        public OrbitObject Unit;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SignalUnitCreated( OrbitObject unit )
        {
            Unit = unit;
        }
    }
    
    /// <summary>
    /// Carries no fields; its type alone is the message.
    /// </summary>
    [System.Serializable]
    public class SignalGettingDestroyed : BaseSignal
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SignalGettingDestroyed()
        {
        }
    }
    
    [System.Serializable]
    public class SignalTargetsAvailable : BaseSignal
    {
        public List<OrbitObject> Targets;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SignalTargetsAvailable( List<OrbitObject> targets )
        {
            // Keeps the caller's list reference rather than a copy, so any later change to that
            // list shows through here.
            Targets = targets;
        }
    }
}
