using System;

public partial class NavigatorVE
{
    /// <summary>
    /// Called when this navigator takes the navigation (such as a menu opening on it).
    /// </summary>
    public Action GotNavigation;

    /// <summary>
    /// Called when this navigator gives the navigation back.
    /// </summary>
    public Action LostNavigation;
}
