namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The definition of a raw material: an item that is recycled for its substance, not
    /// unlocked by recycling.
    /// </summary>
    public class MaterialDefinition : CrewableItemDefinition
    {
    }
}
