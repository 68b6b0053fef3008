namespace Gameplay.NPC.AI
{
    /// <summary>
    /// A change to one of a ship's stats, as a fraction of it (0.2 is 20% more); the default is no change.
    /// </summary>
    public class StatModifier
    {
        /// <summary>
        /// The change as a fraction of the stat.
        /// </summary>
        public float Value;

        public StatModifier()
        {
        }

        public StatModifier(float value)
        {
            Value = value;
        }
    }
}
