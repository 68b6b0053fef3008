using UnityEngine;

/// <summary>
/// A perk that adds a share of the missing health to every passive healing tick.
/// </summary>
[CreateAssetMenu(fileName = "HealthAbilityPerk", menuName = "SYSALIN/Perks/Health Ability Perk")]
public class HealthAbilityPerk : ScriptableObject
{
    public float healToMaxHpPerSecondPerDelta = 0.1f;
}
