using System.Collections.Generic;

/// <summary>
/// The player's rank: the rank structure (XP needed for each rank), the rank they hold now, and
/// the rank-ups waiting to be shown. Ranks past the structure's limit are favor (reputation)
/// levels.
/// </summary>
public static partial class RankManager
{
    /// <summary>
    /// Unlock costs from this number up are favor levels: cost 1003 is favor level 3.
    /// </summary>
    public const ulong FAVOR_REQUIREMENT_START = 1000;

    public static readonly RankStructureModel Structure = new RankStructureModel();

    public static RankStructureModel RankStructureModel => Structure;

    private static RankModel _currentContext;

    /// <summary>
    /// The rank the player holds now; rank 0 of the structure until one is set.
    /// </summary>
    public static RankModel CurrentContext
    {
        get => _currentContext ??= Structure.GetRankModel(0, 0);
        set => _currentContext = value;
    }

    /// <summary>
    /// Set to play a rank-up on the next reward screen even without new XP.
    /// </summary>
    public static bool forceRankUpNext;
}

/// <summary>
/// The XP each rank takes, the highest rank, and the rank-ups waiting to be shown.
/// </summary>
public class RankStructureModel
{
    /// <summary>
    /// XP needed to go from each rank to the next: entry 0 takes rank 0 to rank 1.
    /// </summary>
    public readonly List<long> XpPerRank = new List<long>();

    /// <summary>
    /// XP needed for each favor level past the rank limit.
    /// </summary>
    public long XpPerFavorLevel;

    /// <summary>
    /// The highest favor level; ranks past it are maxed out.
    /// </summary>
    public int FavorLimit;

    public readonly RankUpQueue RankUpQueue = new RankUpQueue();

    /// <summary>
    /// The highest rank before favor levels begin.
    /// </summary>
    public int RankLimit => XpPerRank.Count;

    /// <summary>
    /// The ranks passed through with this much XP held in the player's current rank: each passed
    /// rank full, the last with the XP left in it.
    /// </summary>
    public List<RankContext> CalculateRankByXp(long xp) => CalculateRankByXp(RankManager.CurrentContext.RankNumber, xp);

    public List<RankContext> CalculateRankByXp(int fromRank, long xp)
    {
        var ranks = new List<RankContext>();
        long left = xp;
        int rank = fromRank;
        while (true)
        {
            RankModel model = GetRankModel(rank, 0);
            if (model.MaxExp <= 0 || left < model.MaxExp || model.RankMaxedOut)
            {
                model.CurrentExp = model.MaxExp <= 0 ? 0 : System.Math.Min(left, model.MaxExp);
                ranks.Add(model);
                return ranks;
            }

            model.CurrentExp = model.MaxExp;
            ranks.Add(model);
            left -= model.MaxExp;
            rank++;
        }
    }

    /// <summary>
    /// The rank (or favor level past the limit) with its XP span; currentExp is the XP held in it.
    /// </summary>
    public RankModel GetRankModel(int rankNumber, long currentExp)
    {
        int rank = System.Math.Max(0, rankNumber);
        int favor = System.Math.Max(0, rank - RankLimit);
        bool inFavor = rank >= RankLimit;
        return new RankModel(this)
        {
            RankNumber = rank,
            FavorRankNumber = favor,
            MaxExp = inFavor ? XpPerFavorLevel : XpPerRank[rank],
            CurrentExp = currentExp,
            RankMaxedOut = inFavor && favor >= FavorLimit,
            IsFavorMaxRank = inFavor && favor >= FavorLimit,
            Title = "Rank " + rank,
        };
    }
}

/// <summary>
/// One rank as the XP bar shows it: its number, its favor level, and the XP held of the XP it
/// takes.
/// </summary>
public class RankContext
{
    public int RankNumber;
    public int FavorRankNumber;
    public long MaxExp;
    public long CurrentExp;
    public bool RankMaxedOut;
    public string Title;
}

/// <summary>
/// A rank of the structure, which can name the ranks around it.
/// </summary>
public class RankModel : RankContext
{
    private readonly RankStructureModel _structure;

    public bool IsFavorMaxRank;

    public RankModel(RankStructureModel structure)
    {
        _structure = structure;
    }

    /// <summary>
    /// The rank offset from this one (0 this rank, -1 the one before), with this rank's XP when
    /// the offset is 0.
    /// </summary>
    public RankModel GetAssignedRankModel(int offset)
    {
        return _structure.GetRankModel(RankNumber + offset, offset == 0 ? CurrentExp : 0);
    }
}

/// <summary>
/// Rank-ups waiting to be shown, oldest first.
/// </summary>
public class RankUpQueue
{
    private readonly Queue<RankUp> _queue = new Queue<RankUp>();

    public bool IsEmpty => _queue.Count == 0;

    public int Count => _queue.Count;

    public void Enqueue(RankModel rankModel) => _queue.Enqueue(new RankUp { RankModel = rankModel });

    public RankUp Peek() => _queue.Peek();

    public RankUp Dequeue() => _queue.Dequeue();
}

/// <summary>
/// A rank reached and not shown yet.
/// </summary>
public class RankUp
{
    public RankModel RankModel;
}
