using System.Collections.Generic;
using UnityEngine;

public partial class CharacterAtmosphericDataTracker
{
    /// <summary>
    /// The platform gravity zones the character is in now.
    /// </summary>
    public readonly List<PlatformGravityZone> Zones = new List<PlatformGravityZone>();

    /// <summary>
    /// The direction gravity pulls the character in, as the alignment last left it.
    /// </summary>
    public Vector3 ActiveGravityDirection { get; set; } = Vector3.down;

    /// <summary>
    /// The zones' strengths added up.
    /// </summary>
    public float WeightSum
    {
        get
        {
            float sum = 0f;
            foreach (PlatformGravityZone zone in Zones)
            {
                sum += zone.GetRotationNormal.Item1;
            }
            return sum;
        }
    }
}
