using UnityEngine;

/// <summary>
/// A unit of the shared multiplayer universe: anything every player sees in the same place.
/// </summary>
public class MPUniverseUnit : MonoBehaviour
{
}
