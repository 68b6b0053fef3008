using UnityEngine;

/// <summary>
/// Adapts a character's face to its health: the last health applied decides the expression.
/// </summary>
public class CachedFacesAdaptation : MonoBehaviour
{
    public float AppliedHealth;

    public void Apply(float health)
    {
        AppliedHealth = health;
    }
}
