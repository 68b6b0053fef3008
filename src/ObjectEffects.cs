using UnityEngine;

/// <summary>
/// Holds the visual and audio effects played on an object.
/// </summary>
public class ObjectEffects : MonoBehaviour
{
}
