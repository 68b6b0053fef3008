using System;

/// <summary>
/// The search an NPC uses when none is set: a sphere of Range round the craft.
/// </summary>
[Serializable]
public class DefaultTargetFindingMethod : TargetFindingSphere
{
}
