using UnityEngine;

public partial class MissionData
{
    /// <summary>
    /// The mission's id among the logic assets: the same for every copy of the asset, new for
    /// each new asset.
    /// </summary>
    [SerializeField] public string guid = System.Guid.NewGuid().ToString("N");

    /// <summary>
    /// The path of the content the asset was loaded from; empty for built-in content.
    /// </summary>
    [SerializeField] public string contentPath = string.Empty;
}
