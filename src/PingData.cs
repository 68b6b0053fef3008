using UnityEngine;

/// <summary>
/// One thing a scan found: the object (or, without one, the place) and when it was created.
/// </summary>
public class PingData
{
    public GameObject GameObject;
    public Vector3 WorldPosition;

    /// <summary>
    /// The game time at which the pinged object was created.
    /// </summary>
    public float Created;

    /// <summary>
    /// Whether the ping is about an object someone owns (a ship, a structure) rather than a place
    /// or a free object.
    /// </summary>
    public bool IsOwnershipPing;
}
