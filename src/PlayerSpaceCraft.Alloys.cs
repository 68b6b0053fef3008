/// <summary>
/// The alloys the local player's spacecraft still holds.
/// </summary>
public partial class PlayerSpaceCraft
{
    public ResourceCollection AlloyCollection { get; } = new ResourceCollection();

    /// <summary>
    /// An amount of one resource the spacecraft holds.
    /// </summary>
    public sealed class ResourceCollection
    {
        public int Amount;
    }
}
