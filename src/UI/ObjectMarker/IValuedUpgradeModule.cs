namespace UI.ObjectMarker
{
    /// <summary>
    /// An upgradeable part whose upgrade has a value the marker can show.
    /// </summary>
    public interface IValuedUpgradeModule : IUpgradeModule
    {
    }
}
