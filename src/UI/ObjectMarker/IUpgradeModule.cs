namespace UI.ObjectMarker
{
    /// <summary>
    /// A ship part that can be upgraded; its data gives the icon its marker shows.
    /// </summary>
    public interface IUpgradeModule
    {
        UpgradeModuleData ModuleData { get; }
    }
}
