using System.Collections.Generic;
using SYSALIN.Space;

/// <summary>
/// Which spacecraft are held by a warp lock and which are in hyperspace, as the combat systems
/// set it; turrets skip crafts in either state.
/// </summary>
public static class CombatController
{
    private static readonly HashSet<SpaceCraft> WarpLocked = new HashSet<SpaceCraft>();
    private static readonly HashSet<SpaceCraft> InHyperSpace = new HashSet<SpaceCraft>();

    public static void SetWarpLock(SpaceCraft craft, bool locked)
    {
        if (locked)
        {
            WarpLocked.Add(craft);
        }
        else
        {
            WarpLocked.Remove(craft);
        }
    }

    public static void SetInHyperSpace(SpaceCraft craft, bool inHyperSpace)
    {
        if (inHyperSpace)
        {
            InHyperSpace.Add(craft);
        }
        else
        {
            InHyperSpace.Remove(craft);
        }
    }

    public static bool HasWarpLock(SpaceCraft craft) => craft != null && WarpLocked.Contains(craft);

    public static bool IsInHyperSpace(SpaceCraft craft) => craft != null && InHyperSpace.Contains(craft);
}
