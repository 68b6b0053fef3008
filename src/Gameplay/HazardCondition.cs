using System;

namespace Gameplay
{
    /// <summary>
    /// A hazard of a kind at a level; equal kind and level make equal conditions, so one can be
    /// removed by making it again.
    /// </summary>
    public readonly struct HazardCondition : IEquatable<HazardCondition>
    {
        public HazardType Type { get; }
        public int Level { get; }

        public HazardCondition(HazardType type, int level)
        {
            Type = type;
            Level = level;
        }

        public bool Equals(HazardCondition other)
        {
            return Type == other.Type && Level == other.Level;
        }

        public override bool Equals(object obj)
        {
            return obj is HazardCondition other && Equals(other);
        }

        public override int GetHashCode()
        {
            return ((int)Type * 397) ^ Level;
        }
    }
}
