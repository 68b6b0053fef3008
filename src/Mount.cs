using System.Collections.Generic;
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

    /// <summary>
    /// The turrets (barrels) the mount carries, each aimed on its own.
    /// </summary>
    public List<Transform> ListTurret = new List<Transform>();
}
