using System;

/// <summary>
/// UpgradeTab's events for the terminal around it.
/// </summary>
public partial class UpgradeTab
{
    /// <summary>
    /// Called when an upgrade of the module starts.
    /// </summary>
    public Action OnUpgradeStarting = () => { };
}
