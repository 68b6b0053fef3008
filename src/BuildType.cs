using UnityEngine;

/// <summary>
/// The current build configuration.
/// </summary>
public enum BuildType
{
    /// <summary>
    /// The explicit values keep serialized settings stable if members are reordered.
    /// </summary>
    Release = 0,
    Staging = 1,
    Editor = 2,
    Steam = 3,
}
