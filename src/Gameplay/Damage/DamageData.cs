namespace Gameplay.Damage
{
    /// <summary>
    /// One damage request: who asks (a label), how much, of which type, and after how many seconds
    /// it lands.
    /// </summary>
    public class DamageData
    {
        public string Source;
        public float Amount;
        public DamageType DamageType;
        public float Delay;

        /// <summary>
        /// The radius the damage spreads over (0: only the receiver) and the view of the object
        /// that dealt it (0: none).
        /// </summary>
        public float Radius;
        public int SourceViewId;

        public DamageData(string source, float amount, DamageType damageType, float delay)
        {
            Source = source;
            Amount = amount;
            DamageType = damageType;
            Delay = delay;
        }

        public DamageData(float amount, DamageType damageType, float delay, float radius, int sourceViewId)
        {
            Amount = amount;
            DamageType = damageType;
            Delay = delay;
            Radius = radius;
            SourceViewId = sourceViewId;
        }
    }
}
