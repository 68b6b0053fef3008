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

        /// <summary>The header and body as a token shows them.</summary>
        string TokenName => HeaderText;
        string TokenText => BodyText;
    }
}
