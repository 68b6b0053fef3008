using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to Objective asset by its id.
    /// </summary>
    [Serializable]
    public class ObjectiveRef : ResourceAssetRef<ObjectiveDataContainer, SYSALIN.Game.Scenarios.ObjectiveData, ObjectiveDataDef>
    {
    }
}
