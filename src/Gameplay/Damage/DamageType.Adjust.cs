using SYSALIN.Client.Combat;

namespace Gameplay.Damage
{
    /// <summary>
    /// The reality-hole damage type, and damage adjusted to the defense of the player it hits.
    /// </summary>
    public partial class DamageType
    {
        /// <summary>
        /// The damage a reality hole deals; god mode does not shield from it. Null until the game
        /// sets it.
        /// </summary>
        public static DamageType RealityHole;

        private static DamageType explosive, vehicle, eva, collision;

        /// <summary>
        /// Blast damage, and the damage dealt to a player in a vehicle or on a space walk; made on
        /// first use.
        /// </summary>
        public static DamageType Explosive => explosive != null ? explosive : (explosive = CreateNamed("Explosive"));
        public static DamageType Vehicle => vehicle != null ? vehicle : (vehicle = CreateNamed("Vehicle"));
        public static DamageType EVA => eva != null ? eva : (eva = CreateNamed("EVA"));

        /// <summary>
        /// The damage of a collision between ships or platforms; made on first use.
        /// </summary>
        public static DamageType kCollision => collision != null ? collision : (collision = CreateNamed("Collision"));

        public DamageType()
        {
        }

        /// <summary>
        /// A damage type with the same multiplier against every defense type.
        /// </summary>
        public DamageType(float multiplier)
        {
            for (int i = 0; i < Length; i++)
            {
                this[i] = multiplier;
            }
        }

        private static System.Collections.Generic.List<DefenseType> DefenseTypes =>
            DefenseTypesTable.Current?.DefenseTypes ?? new System.Collections.Generic.List<DefenseType>();

        /// <summary>
        /// The number of defense types in the defense table, one multiplier each.
        /// </summary>
        public int Length => DefenseTypes.Count;

        /// <summary>
        /// The multiplier against the defense type at this place of the defense table.
        /// </summary>
        public float this[int defenseTypeIndex]
        {
            get => GetDamageMultiplier(DefenseTypes[defenseTypeIndex]);
            set => _damageMultiplier[DefenseTypes[defenseTypeIndex]] = value;
        }

        /// <summary>
        /// The damage after this type's multiplier for the defense of the player's health; unchanged
        /// for a player without health.
        /// </summary>
        public float AdjustDamage(SYSALIN.Game.Player.Player target, float damage)
        {
            if (target == null || target.characterHealth == null)
            {
                return damage;
            }
            return damage * GetDamageMultiplier(target.characterHealth.DefenseType);
        }
    }
}
