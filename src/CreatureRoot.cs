using UnityEngine;

/// <summary>
/// Marks the root of a creature: a player or other living body that area effects apply to.
/// </summary>
public class CreatureRoot : MonoBehaviour
{
}
