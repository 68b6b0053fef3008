namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// Something that can be carried and holds resources in its wrapper.
    /// </summary>
    public interface ICarryable
    {
        CarryableResourceWrapper Wrapper { get; }
    }
}
