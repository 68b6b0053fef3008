using System;

/// <summary>
/// A set of colour grading values along the sun's direction, kept by a solar system, an
/// environment theme and the void jump effects; the renderer reads them.
/// </summary>
[Serializable]
public class DirectionalColorGradingValues
{
}
