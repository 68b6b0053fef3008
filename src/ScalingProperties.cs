using UnityEngine;

/// <summary>
/// Holds how an object scales.
/// </summary>
public class ScalingProperties : MonoBehaviour
{
}
