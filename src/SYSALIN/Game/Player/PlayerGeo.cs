using Gameplay.Utilities;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// A body part of the player's pawn with its own health; it is breached while its health is
    /// below the breach share of its maximum.
    /// </summary>
    public class PlayerGeo
    {
        /// <summary>
        /// The pawn's health data as the geo reads it.
        /// </summary>
        public class PawnHealth
        {
            /// <summary>
            /// The health values: the maximum health.
            /// </summary>
            public class HealthData
            {
                public ModifiableFloat MaxHealth = new ModifiableFloat(100f, ModifiableFloat.ModOp.Multiply);
            }

            public HealthData CurrentHealthData = new HealthData();
        }

        public const float BreachShare = 0.25f;

        public string Name;
        public float CurrentHealth;
        public bool IsBreached;
        public PawnHealth CachedPawnHealth = new PawnHealth();

        public PlayerGeo(string name)
        {
            Name = name;
            CurrentHealth = CachedPawnHealth.CurrentHealthData.MaxHealth.Value;
        }

        public void SetHealth(float health)
        {
            CurrentHealth = health;
        }

        /// <summary>
        /// Marks the geo breached while its health is below the breach share of its maximum.
        /// </summary>
        public void EvaluateBreaching()
        {
            IsBreached = CurrentHealth < CachedPawnHealth.CurrentHealthData.MaxHealth.Value * BreachShare;
        }

        public override string ToString() => $"{Name} {CurrentHealth}";
    }
}
