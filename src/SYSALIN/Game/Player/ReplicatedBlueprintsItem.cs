namespace SYSALIN.Game.Player
{
    /// <summary>
    /// A carryable holding blueprints copied by the depot replicator.
    /// </summary>
    public class ReplicatedBlueprintsItem : SYSALIN.Objects.CarryableObject
    {
    }
}
