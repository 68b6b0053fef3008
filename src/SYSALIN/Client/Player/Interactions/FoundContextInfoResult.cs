using UnityEngine;

namespace ResourceAssets
{
    /// <summary>
    /// A context info found for a scene object: the object it was registered on and the info.
    /// </summary>
    public readonly struct FoundContextInfoResult
    {
        public readonly GameObject Source;
        public readonly IResourceAssetContextInfo Value;

        public FoundContextInfoResult(GameObject source, IResourceAssetContextInfo value)
        {
            Source = source;
            Value = value;
        }
    }
}
