using System.Collections.Generic;

/// <summary>
/// The XP the player holds in each progression: their rank, and their favor levels.
/// </summary>
public class RankSystemXp
{
    public enum Context
    {
        Rank,
        Favor
    }

    private readonly Dictionary<Context, long> _xp = new Dictionary<Context, long>();

    public long Get(Context context) => _xp.TryGetValue(context, out long xp) ? xp : 0;

    public int GetInt(Context context) => (int)System.Math.Min(int.MaxValue, Get(context));

    public void Set(Context context, long xp)
    {
        _xp[context] = xp;
    }
}
