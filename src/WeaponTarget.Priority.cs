using Gameplay.Tags;

/// <summary>
/// A weapon target's tags (its unit's) and priorities.
/// </summary>
public partial class WeaponTarget : ITaggable
{
    /// <summary>
    /// The hostile priority a target must beat to win a tie, by target priority.
    /// </summary>
    public static int[] hostilePriorites = new int[8];

    /// <summary>
    /// How hostile this target is: a higher value wins a tie of target priority.
    /// </summary>
    public int HostilePriority;

    /// <summary>
    /// The priority of this target when it is tagged as a weapon target.
    /// </summary>
    public int WeaponTaggingPriority;

    public CsTag[] CsTags => TargetedUnit != null ? TargetedUnit.CsTags : new CsTag[0];
}
