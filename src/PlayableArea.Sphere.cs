using UnityEngine;

/// <summary>
/// PlayableArea as the play area controller reads it: its sphere, and how much of an outward speed
/// it turns back.
/// </summary>
public partial class PlayableArea
{
    /// <summary>
    /// Scales the push that brings a body back inside and adds this share of it again; with the
    /// mission perk at its default, 0 gives no push.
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
