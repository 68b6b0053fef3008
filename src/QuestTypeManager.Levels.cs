using Unity.Mathematics;

/// <summary>
/// QuestTypeManager's reads of a level range: the min is its x and the max its y.
/// </summary>
public abstract partial class QuestTypeManager
{
    protected static int LevelMin(int2 range)
    {
        return range.x;
    }

    protected static int LevelMax(int2 range)
    {
        return range.y;
    }
}
