using UnityEngine;

public partial class ProjectionColorCosmetic
{
    /// <summary>
    /// The tint the projection takes.
    /// </summary>
    public Color Color = Color.white;
}
