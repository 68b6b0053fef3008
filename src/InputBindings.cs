using UnityEngine;

/// <summary>
/// The controller layouts the menus picture.
/// </summary>
public enum ControllerStyle
{
    Generic,
    PS,
    PS5,
    XBOX,
    Steam
}

/// <summary>
/// The bindings' view of the controller in use.
/// </summary>
public static class InputBindings
{
    /// <summary>
    /// The style of the controller in use; the escape menu's forced layouts come first.
    /// </summary>
    public static ControllerStyle GetControllerStyle()
    {
        if (EscapeMenu.ForcePS5Layout)
            return ControllerStyle.PS5;
        if (EscapeMenu.ForceXBOXLayout)
            return ControllerStyle.XBOX;
        return ControllerIconCollection.ActiveControllerType switch
        {
            ControllerTypes.Playstation => ControllerStyle.PS,
            ControllerTypes.Xbox => ControllerStyle.XBOX,
            _ => ControllerStyle.Generic
        };
    }
}

/// <summary>
/// Logs the controller style the bindings see.
/// </summary>
public static class LogControllerStyles
{
    public static void LogStyle()
    {
        Debug.Log($"Controller style: {InputBindings.GetControllerStyle()} (controller type {ControllerIconCollection.ActiveControllerType})");
    }
}
