namespace Gameplay.Utilities
{
    /// <summary>
    /// Stats that carry damage: mods registered with the stat they need, and the damage-taken and
    /// damage-angle reads of the abilities.
    /// </summary>
    public partial class StatTagCollection
    {
        /// <summary>
        /// The summed amount of a stat's enabled modifiers, to add onto a value.
        /// </summary>
        public readonly struct ModTotal
        {
            public readonly float Mod;

            public ModTotal(float mod)
            {
                Mod = mod;
            }

            public float Apply(float value)
            {
                return value + Mod;
            }
        }

        /// <summary>
        /// What the damage-taken mods add, apart from the stat's base.
        /// </summary>
        public ModTotal DamageTakenMod => new ModTotal(ModifiedAmount((int)StatType.DamageTakenMod));

        /// <summary>
        /// The angle of the damage cone, in degrees; 0 until a mod sets one.
        /// </summary>
        public float DamageAngle => GetOrDefault((int)StatType.DamageAngle, 0f);

        /// <summary>
        /// The change to the damage that the holder deals, as a stat of the collection: made
        /// (at 0) when first read; setting it puts another value in its place.
        /// </summary>
        public ModifiableFloat ModifyDamageDealt
        {
            get
            {
                int typeId = (int)StatType.DamageDealtMod;
                if (Stats.TryGetValue(typeId, out StatBase stat) && stat?.Data is ModifiableFloat existing)
                {
                    return existing;
                }

                var created = new ModifiableFloat();
                created.StatTypeId = typeId;
                Stats[typeId] = new StatBase(typeId, created);
                return created;
            }
            set
            {
                int typeId = (int)StatType.DamageDealtMod;
                if (value == null)
                {
                    Stats.Remove(typeId);
                    return;
                }

                value.StatTypeId = typeId;
                Stats[typeId] = new StatBase(typeId, value);
            }
        }

        /// <summary>
        /// Empties the collection: its stats and every mod, active or waiting.
        /// </summary>
        public void ClearCollection()
        {
            ActiveModifiers.Clear();
            InactiveModifiers.Clear();
            Stats.Clear();
            OnModifiersChange?.Invoke();
        }

        /// <summary>
        /// Applies the mod, first registering the stat it changes when the collection has none,
        /// as a float or an int stat after the mod's kind.
        /// </summary>
        public void RegisterToStats(StatMod mod)
        {
            if (mod?.Modifier == null)
            {
                return;
            }

            int typeId = mod.StatType;
            if (!Stats.ContainsKey(typeId))
            {
                if (mod.Modifier is IntModifier)
                {
                    var intStat = new ModifiableInt();
                    RegisterStat(typeId, ref intStat);
                }
                else
                {
                    var floatStat = new ModifiableFloat();
                    RegisterStat(typeId, ref floatStat);
                }
            }

            ApplyModifier(mod);
        }

        private float ModifiedAmount(int typeId)
        {
            if (!Stats.TryGetValue(typeId, out StatBase stat) || stat?.Data == null)
            {
                return 0f;
            }

            if (stat.Data is ModifiableFloat floatStat)
            {
                return floatStat.GetValue() - floatStat.BaseValue;
            }

            return stat.Data.value - stat.Data.StartingValue;
        }
    }
}
