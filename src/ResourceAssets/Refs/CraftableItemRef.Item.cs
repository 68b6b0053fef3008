using ResourceAssets;

/// <summary>
/// CraftableItemRef's item under the name the supplies code reads.
/// </summary>
public partial class CraftableItemRef
{
    public CraftableItemDef Item => Def;
}
