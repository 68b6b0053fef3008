using SYSALIN.Space;

namespace ResourceAssets
{
    /// <summary>
    /// The container of the objects whose stats scale with their level, each with its level
    /// data.
    /// </summary>
    public class LevelScalingObjectContainer : ResourceAssetContainer<LevelScalingObjectContainer, OrbitObject, LevelScalingObjectDef>
    {
    }
}
