/// <summary>
/// Screen scaling settings.
/// </summary>
public static class SSSettings
{
    /// <summary>
    /// Divides the sum of the lowest and highest screen percentage, giving their mean.
    /// </summary>
    public const float ScreenPercentageDivisor = 2f;
}
