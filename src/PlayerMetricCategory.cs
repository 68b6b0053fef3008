/// <summary>
/// The categories of player metrics that can be marked as passed.
/// </summary>
public enum PlayerMetricCategory
{
    Biomass
}
