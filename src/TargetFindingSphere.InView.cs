using SYSALIN.Space;
using UnityEngine;

public partial class TargetFindingSphere
{
    /// <summary>
    /// A target is in view when it lies within Range of the finder, and is visible unless the
    /// finder sees invisible targets.
    /// </summary>
    public override bool IsTargetInView(OrbitObject target)
    {
        if (target == null || targetFinderTransform == null)
        {
            return false;
        }
        if (!SeesInvisible && !target.IsVisible)
        {
            return false;
        }
        return Range is null || Vector3.Distance(targetFinderTransform.position, target.CentralPosition) <= Range;
    }
}
