using UnityEngine;

namespace ResourceAssets
{
    /// <summary>
    /// The text and icon that present an asset.
    /// </summary>
    public interface IResourceAssetContextInfo
    {
        string HeaderText { get; set; }
        string BodyText { get; set; }
        Sprite Icon { get; }
    }
}
