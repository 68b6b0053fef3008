namespace ResourceAssets
{
    public partial interface IPresentableResourceAsset
    {
        /// <summary>
        /// The asset's own name.
        /// </summary>
        string name => Asset != null ? Asset.name : string.Empty;

        /// <summary>
        /// The asset's id.
        /// </summary>
        GUIDUnion GUIDUnion => AssetGuid;

        /// <summary>
        /// Whether the loaded player profile has not unlocked the asset (no profile loaded counts
        /// as locked).
        /// </summary>
        bool IsLocked => !(SYSALIN.Profile.PlayerProfile.instance?.UnlockedItems?.IsUnlocked(AssetGuid) ?? false);
    }
}
