using UnityEngine;

/// <summary>
/// GravityController's strength and the layers it pulls on.
/// </summary>
public partial class GravityController
{
    /// <summary>
    /// How strongly gravity pulls: 1 full, 0 none.
    /// </summary>
    public float GravityAmount = 1f;

    /// <summary>
    /// The layers whose objects gravity pulls on.
    /// </summary>
    [SerializeField]
    public LayerMask _gravityLayers = ~0;
}
