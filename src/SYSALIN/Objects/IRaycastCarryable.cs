namespace SYSALIN.Objects
{
    /// <summary>
    /// A carryable that can be told to be passed over by raycasts and the uses they trigger.
    /// </summary>
    public interface IRaycastCarryable
    {
        /// <summary>
        /// True while raycasts, and the modules they would trigger, ignore this carryable.
        /// </summary>
        bool _raycastIgnore { get; }
    }
}
