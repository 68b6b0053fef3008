using UnityEngine;

/// <summary>
/// PlayableArea as the play area controller reads it: its sphere, and how much of an outward speed
/// it turns back.
/// </summary>
public partial class PlayableArea
{
    /// <summary>
    /// The share of the outward speed added back when a body is pushed inside again; 0 stops it at
    /// the edge.
    /// </summary>
    public float Bounciness;

    public AreaSphere Sphere => new AreaSphere(Center, Radius);

    /// <summary>
    /// A sphere and the points inside it.
    /// </summary>
    public readonly struct AreaSphere
    {
        public readonly Vector3 position;
        public readonly float radius;

        public AreaSphere(Vector3 position, float radius)
        {
            this.position = position;
            this.radius = radius;
        }

        public bool Contains(Vector3 point)
        {
            return (point - position).sqrMagnitude <= radius * radius;
        }
    }
}
