using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to ObjectiveData asset by its id.
    /// </summary>
    [Serializable]
    public partial class ObjectiveDataRef : ResourceAssetRef<ObjectiveDataContainer, SYSALIN.Game.Scenarios.ObjectiveData, ObjectiveDataDef>
    {
    }
}
