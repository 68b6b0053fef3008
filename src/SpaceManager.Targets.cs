using System.Collections.Generic;
using SYSALIN.Space;

public partial class SpaceManager
{
    /// <summary>
    /// The objects that count as targets for the NPCs now.
    /// </summary>
    public static readonly List<OrbitObject> K_RelevantTargets = new List<OrbitObject>();
}
