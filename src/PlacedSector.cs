using UnityEngine;

/// <summary>
/// A sector put into the scene: its root, and the point a ship arriving without a spawn point
/// is placed at.
/// </summary>
public class PlacedSector : MonoBehaviour
{
    /// <summary>
    /// Where and how a ship arrives when nothing else says; the sector's own transform unless set.
    /// </summary>
    [SerializeField]
    private Transform _fallbackTransform;

    public Transform FallbackTransform
    {
        get => _fallbackTransform != null ? _fallbackTransform : transform;
        set => _fallbackTransform = value;
    }
}
