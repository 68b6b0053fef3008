using UnityEngine;

/// <summary>
/// A mount that a seat sits on; it knows whether the local player is attached to it.
/// </summary>
public class Mount : MonoBehaviour
{
    /// <summary>
    /// Whether the local player is attached to the mount.
    /// </summary>
    public bool IsAttached { get; set; }
}
