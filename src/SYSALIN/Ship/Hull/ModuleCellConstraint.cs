using System;

namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// What a build socket takes: a cell module, or a wall (walls and gates).
    /// </summary>
    [Serializable]
    public enum ModuleCellConstraint
    {
        Cell,
        Wall,
    }
}
