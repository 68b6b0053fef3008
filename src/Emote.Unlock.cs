using ResourceAssets;
using UnityEngine;

public partial class Emote
{
    /// <summary>
    /// Where players unlock the emote, as a log or a tooltip names it.
    /// </summary>
    [SerializeField] public string UnlockSourceFriendlyName;

    /// <summary>
    /// A reference to the emote by the id its container lists it under.
    /// </summary>
    public ResourceAssetRef GUID => new ResourceAssetRef(assetGuid);

    public string Name => name;
}
