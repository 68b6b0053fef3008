namespace Gameplay.Utilities
{
    /// <summary>
    /// A named stat that other stats are worked out from.
    /// </summary>
    public class PrimaryStat
    {
        public string Name { get; }
        public ModifiablePrimitive Stat { get; }

        public PrimaryStat(string name, ModifiablePrimitive stat)
        {
            Name = name;
            Stat = stat;
        }

        public float Value => Stat?.value ?? 0f;
    }
}
