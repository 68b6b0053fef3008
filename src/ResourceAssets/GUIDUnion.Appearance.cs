using ResourceAssets;

public partial struct GUIDUnion
{
    /// <summary>How the asset with this id is shown: its icon and rarity.</summary>
    public AssetAppearance AppearanceData => AssetAppearance.For(this);
}
