using UnityEngine;

/// <summary>
/// The crew's summed perk bonuses that other systems read; AdvancedLoot_Number is a percentage
/// (20 means 20%) added to the chance of better loot.
/// </summary>
public class PerkModifiers : MonoBehaviour
{
    public float AdvancedLoot_Number;
}
