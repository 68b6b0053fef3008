using System.Collections.Generic;
using SYSALIN.Space;

/// <summary>
/// CompositeSpacePlatformNode's orbit objects (turrets, containers and the like on the node).
/// </summary>
public abstract partial class CompositeSpacePlatformNode
{
    /// <summary>
    /// The node itself, as the code that reads its objects names it.
    /// </summary>
    public CompositeSpacePlatformNode Node => this;

    public IEnumerable<OrbitObject> Objects => GetComponentsInChildren<OrbitObject>(true);
}
