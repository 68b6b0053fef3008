using System;
using System.Collections.Generic;
using SYSALIN.Objects;

namespace SYSALIN.Ship.Modules
{
    public partial class CarryableAttractor
    {
        /// <summary>
        /// The carryables the attractor is pulling now.
        /// </summary>
        public HashSet<CarryableObject> CarryablesOrbit => AttractObjectList != null ? new HashSet<CarryableObject>(AttractObjectList) : new HashSet<CarryableObject>();

        /// <summary>
        /// Carryables that were pulled lately and are still about.
        /// </summary>
        public readonly HashSet<CarryableObject> CarryablesRecentlyOrbited = new HashSet<CarryableObject>();

        /// <summary>
        /// The metal pieces the attractor is pulling now.
        /// </summary>
        public readonly HashSet<CarryableObject> MetalsOrbit = new HashSet<CarryableObject>();

        /// <summary>
        /// Metal pieces that were pulled lately and are still about.
        /// </summary>
        public readonly HashSet<CarryableObject> MetalsRecentlyOrbited = new HashSet<CarryableObject>();

        /// <summary>
        /// How many objects the attractor can hold: one per socket it feeds (at least one).
        /// </summary>
        public int maxObjects => System.Math.Max(1, _carryablesSocketProvider != null && _carryablesSocketProvider.LocalSockets != null ? _carryablesSocketProvider.LocalSockets.Length : 0);

        /// <summary>
        /// How far the attractor reaches now.
        /// </summary>
        public float currentAttractorRange => MaxRange != null ? MaxRange.GetValue() : 0f;
    }

    public partial class CarryableAttractorLink
    {
        /// <summary>
        /// The effect on the attracted part, popped on each pull tick.
        /// </summary>
        public readonly AttractingPartFx attractingPartFx = new AttractingPartFx();
    }

    /// <summary>
    /// The effect on a part being attracted: each pop is told to its listeners (the visual and
    /// sound of a pull tick).
    /// </summary>
    public class AttractingPartFx
    {
        public event Action Popped;

        public int PopCount { get; private set; }

        public void Pop()
        {
            PopCount++;
            Popped?.Invoke();
        }
    }
}
