/// <summary>
/// The names the HUD gives its resources and temperatures.
/// </summary>
public static class UIColorSettings
{
    /// <summary>
    /// The localized name of the resource.
    /// </summary>
    public static string GetResourceName(EResourceName resource)
    {
        return $"#HUD_Resource_{resource}".TermSubstitute();
    }

    /// <summary>
    /// A temperature in kelvin as the HUD shows it, in degrees Celsius.
    /// </summary>
    public static string GetTemperatureResourceName(int kelvin)
    {
        return $"{kelvin - 273}°C";
    }
}
