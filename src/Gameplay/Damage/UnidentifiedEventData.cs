namespace Gameplay.Damage
{
    /// <summary>
    /// A damage event sent without a known attacker: the network id of the object it comes from, the
    /// agent it is aimed at, its damage type and amount, and two further values kept as sent.
    /// </summary>
    public class UnidentifiedEventData
    {
        public UnidentifiedEventData(int sourceNetId, Agent target, DamageType damageType, float amount, int partIndex, int flags)
        {
            SourceNetId = sourceNetId;
            Target = target;
            DamageType = damageType;
            Amount = amount;
            PartIndex = partIndex;
            Flags = flags;
        }

        public int SourceNetId { get; }

        public Agent Target { get; }

        public DamageType DamageType { get; }

        public float Amount { get; }

        public int PartIndex { get; }

        public int Flags { get; }
    }
}
