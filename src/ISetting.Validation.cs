/// <summary>
/// The validation and tooltip key that the settings panel reads from every setting.
/// </summary>
public partial interface ISetting
{
    /// <summary>
    /// The name the setting's row and tooltip are known by; set when a row registers it.
    /// </summary>
    string cachedTooltipKey { get; set; }

    /// <summary>
    /// Whether the current value is acceptable, with a message saying why not.
    /// </summary>
    (bool valid, string message) Validate();
}
