public static partial class RankManager
{
    /// <summary>
    /// The XP the player holds, by progression.
    /// </summary>
    public static readonly RankSystemXp Xp = new RankSystemXp();
}
