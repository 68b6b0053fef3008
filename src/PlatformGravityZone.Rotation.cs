using UnityEngine;

public abstract partial class PlatformGravityZone
{
    /// <summary>
    /// The zone's pull at its own position, as the alignment blends zones: its strength (the
    /// weight), the up it turns a character to (the normal), and the strength again as how
    /// directly that up is taken (above 0.1 it is used as it is).
    /// </summary>
    public (float, Vector3, float) GetRotationNormal
    {
        get
        {
            Vector3 gravity = DetermineGravityDirection(transform.position);
            float strength = gravity.magnitude;
            Vector3 up = strength > 0f ? -gravity / strength : transform.up;
            return (strength, up, strength);
        }
    }
}
