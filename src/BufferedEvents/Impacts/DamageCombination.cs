/*
 * Pairs a damage type with an impact size and gives the pair value equality, so two separately
 * built instances with the same two fields count as one key. Equals and the == and != operators
 * compare only DamageType and ImpactSize, and GetHashCode hashes exactly those two fields. This
 * lets DefenseSoundEffect and DefenseVisualEffect find their overrides in a dictionary using a key
 * built fresh for each call.
 */
using System;
using Gameplay.Damage;

namespace BufferedEvents.Impacts
{
    [Serializable]
    public class DamageCombination
    {
        public Gameplay.Damage.DamageType DamageType;
        public ImpactSize ImpactSize;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool Equals(object obj)
        {
            return Equals(obj as DamageCombination);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            // The hash comes from a value tuple of the same two fields that Equals compares, so
            // equal instances always hash alike, as Dictionary lookups require.
            return (DamageType, ImpactSize).GetHashCode();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool Equals(DamageCombination damageCombination)
        {
            return !ReferenceEquals(damageCombination, null) && this.DamageType == damageCombination.DamageType && this.ImpactSize == damageCombination.ImpactSize;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool operator == (DamageCombination lhs, DamageCombination rhs) {
            return ReferenceEquals(lhs, null) ? ReferenceEquals(rhs, null) : lhs.Equals (rhs);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool operator != (DamageCombination lhs, DamageCombination rhs) {
            return !(lhs == rhs);
        }
    }
}
