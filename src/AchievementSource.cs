using UnityEngine;

/// <summary>
/// The source/type of an achievement instance.
/// </summary>
public enum AchievementSource
{
    /// <summary>
    /// LocalMetric and TrackedMetric are sources. None marks that there is no source.
    /// </summary>
    LocalMetric,
    TrackedMetric,
    None,
}
