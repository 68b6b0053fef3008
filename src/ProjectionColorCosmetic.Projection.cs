using UnityEngine;

public partial class ProjectionColorCosmetic
{
    /// <summary>
    /// The id of the projection this colour is made for; the catalog groups colours by it.
    /// </summary>
    public string ProjectionID;

    /// <summary>
    /// The colour's second tint, the one a player's name takes on their marker.
    /// </summary>
    public Color secondaryTint = Color.white;
}
