using SYSALIN.Ship.Shield;

namespace Gameplay.Damage
{
    public partial class DamageType
    {
        private static DamageType voidType;

        /// <summary>
        /// No damage: a hit of this type hurts nothing. Made on first use.
        /// </summary>
        public static DamageType Void => voidType != null ? voidType : (voidType = CreateNamed("Void"));

        /// <summary>
        /// The damage type at the index in the list every client shares; Void for an index
        /// outside it.
        /// </summary>
        public static explicit operator DamageType(int index)
        {
            return index >= 0 && index < DamageTypes.DamageTypeList.Count ? DamageTypes.DamageTypeList[index] : Void;
        }
    }
}
