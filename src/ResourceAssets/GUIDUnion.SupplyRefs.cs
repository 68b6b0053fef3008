/// <summary>
/// GUIDUnion as a reference to the items that give supplies.
/// </summary>
public partial struct GUIDUnion
{
    public CraftableItemRef GetAsCraftableItemRef()
    {
        return new CraftableItemRef { GUID = this };
    }

    public BiomassRef GetAsBiomassRef()
    {
        return new BiomassRef(this);
    }
}
