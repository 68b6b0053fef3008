namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// An amount of one element taken out of an <see cref="ElementsModule"/>.
    /// </summary>
    public class ElementBundle
    {
        public ElementBundle(ElementType type, int amount)
        {
            Type = type;
            Amount = amount;
        }

        public ElementType Type { get; }
        public int Amount { get; }
    }
}
