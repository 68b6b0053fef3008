using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Casts a ray along its forward each frame and raises <see cref="OnMinEntry"/> when a clone tube
/// becomes the nearest one on the ray.
/// </summary>
public class RaySensor : MonoBehaviour
{
    /// <summary>
    /// Event carrying the clone tube now nearest on the ray.
    /// </summary>
    [Serializable]
    public class CloneTubeEvent : UnityEvent<CloneTube>
    {
    }

    public float length = 3f;

    public LayerMask layerMask = ~0;

    public CloneTubeEvent OnMinEntry = new CloneTubeEvent();

    /// <summary>
    /// The clone tube nearest on the ray at the last update; null when none.
    /// </summary>
    public CloneTube Current { get; private set; }

    public void Update()
    {
        RaycastHit[] hits = Physics.RaycastAll(transform.position, transform.forward, length, layerMask, QueryTriggerInteraction.Collide);
        CloneTube nearest = null;
        float nearestDistance = float.MaxValue;
        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].collider == null || hits[i].distance >= nearestDistance)
            {
                continue;
            }
            CloneTube tube = hits[i].collider.GetComponentInParent<CloneTube>();
            if (tube != null)
            {
                nearest = tube;
                nearestDistance = hits[i].distance;
            }
        }

        if (nearest != Current)
        {
            Current = nearest;
            if (nearest != null)
            {
                OnMinEntry.Invoke(nearest);
            }
        }
    }
}
