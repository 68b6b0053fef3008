using UnityEngine;

public abstract partial class PlatformGravityZone
{
    /// <summary>
    /// The marker that zones centred on a transform pull towards.
    /// </summary>
    [SerializeField] public Transform m_internalUp;

    /// <summary>
    /// The distance from the marker over which the gravity grows to full strength.
    /// </summary>
    [SerializeField] public float m_TransitionalTransition = 1f;
}
