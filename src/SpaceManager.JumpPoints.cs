public partial class SpaceManager
{
    /// <summary>
    /// How near a sector's exit counts as at it: a ship seeks the exit at this pace, and ships of
    /// other factions this near keep a jumper away.
    /// </summary>
    public static float JumpPointRadius = 50f;
}
