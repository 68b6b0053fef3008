using System;
using System.Collections.Generic;
using SYSALIN.Ship.Shield;

namespace SYSALIN.Ship.Modules.Shield
{
    /// <summary>
    /// The shield a module emits: its segments, the most it has held, and a notice each time
    /// they are gathered again.
    /// </summary>
    public class ShieldEmitter
    {
        private readonly ShieldModule _module;
        private int _maxShields;

        public ShieldEmitter(ShieldModule module)
        {
            _module = module;
        }

        public event Action SegmentsChanged;

        public List<ShieldDamagable> ShieldSegments => _module.GetShieldSegments;

        /// <summary>
        /// The most segments the emitter has held (at least one).
        /// </summary>
        public int MaxShields => System.Math.Max(1, System.Math.Max(_maxShields, ShieldSegments.Count));

        /// <summary>
        /// Tells the listeners that the segments were gathered again, <paramref name="count"/> of
        /// them.
        /// </summary>
        public void NotifySegmentsChanged(int count)
        {
            _maxShields = System.Math.Max(_maxShields, count);
            SegmentsChanged?.Invoke();
        }
    }
}
