using UnityEngine;

/// <summary>
/// Keeps a character's health values at hand.
/// </summary>
public class CachedHealthReference : MonoBehaviour
{
    public HealthValues Health = new HealthValues();

    /// <summary>
    /// The character's health and its maximum.
    /// </summary>
    public class HealthValues
    {
        public float CurrentHealth;
        public float MaxHealth = 100f;
    }
}
