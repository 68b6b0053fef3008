using System.Collections.Generic;
using SYSALIN.Client.Utils;
using SYSALIN.Space;

public partial class TargetFindingMethod
{
    public SpaceCraft _spaceCraft;

    /// <summary>
    /// The craft that searches; the search is made round its transform unless another finder
    /// transform is set.
    /// </summary>
    public SpaceCraft SpaceCraft
    {
        get => _spaceCraft;
        set
        {
            _spaceCraft = value;
            if (targetFinderTransform == null && value != null)
            {
                targetFinderTransform = value.transform;
            }
        }
    }

    /// <summary>
    /// The live objects the craft's targeting knows of that fit the archetype (any, when none is
    /// set) and are in view; never the craft itself.
    /// </summary>
    public virtual List<OrbitObject> GetTargets()
    {
        var found = new List<OrbitObject>();
        if (SpaceCraft == null || SpaceCraft.Targeting == null)
        {
            return found;
        }

        foreach (var target in SpaceCraft.Targeting.Targets)
        {
            if (target == null || target == SpaceCraft || target.IsDead)
            {
                continue;
            }
            if (TargetArchetype != null && TargetArchetype.compareMethod != CsObjectReference.Comparison.None && !TargetArchetype.Matches(target))
            {
                continue;
            }
            if (IsTargetInView(target))
            {
                found.Add(target);
            }
        }

        return found;
    }
}
