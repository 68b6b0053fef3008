/// <summary>
/// The navigator settings the UI switches to for its special cases.
/// </summary>
public static class NavigatorUIController
{
    /// <summary>
    /// While a dropdown popup is open: vertical moves through its items, wrapping round, with no
    /// tabs and no click on move.
    /// </summary>
    public static readonly NavigatorVE.NavigatorConfig dropdownLockConfig = new NavigatorVE.NavigatorConfig
    {
        NavigationMode = NavigatorVE.NavigationModes.Vertical,
        ControlMode = NavigatorVE.ControlModes.Default,
        ClickOnMove = false,
        WrapBack = true,
        ForgetLastFocus = true,
    };
}
