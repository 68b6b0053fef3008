using UnityEngine;

/// <summary>
/// A part of a ship's hull.
/// </summary>
public class ShipPart : MonoBehaviour
{
}

/// <summary>
/// A point on a ship part where things can be welded (and hooked) on.
/// </summary>
public class WeldPoint : MonoBehaviour
{
}

/// <summary>
/// An interactable door that opens and closes with an animation.
/// </summary>
public class AnimatedInteractableDoor : MonoBehaviour
{
}
