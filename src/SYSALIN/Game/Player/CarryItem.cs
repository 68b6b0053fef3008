namespace SYSALIN.Objects
{
    /// <summary>
    /// A carryable that stands for an item of a kind (key card, blueprints...).
    /// </summary>
    public class CarryItem : CarryableObject
    {
    }
}
