using System.Collections.Generic;
using ResourceAssets;

/// <summary>
/// A container whose player loadout has several slots, each filled by default from a list.
/// </summary>
public partial interface IDefaultableMultiSlotContainer
{
    List<IPresentableResourceAsset> GetDefaultAssets();

    /// <summary>The number of slots: one for each default.</summary>
    int Limit => GetDefaultAssets()?.Count ?? 0;
}
