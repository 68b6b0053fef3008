using Gameplay.Damage;

/// <summary>
/// The health values read through the "Health" attribute, and damage already settled by the host.
/// </summary>
public partial class CustomCharacterHealth
{
    /// <summary>
    /// The current health: the attribute's value, 0 while there is no attribute.
    /// </summary>
    public float currentHealth
    {
        get { return CharacterAttribute != null ? CharacterAttribute.Value : 0f; }
        set
        {
            if (CharacterAttribute != null)
            {
                CharacterAttribute.Value = value;
            }
        }
    }

    /// <summary>
    /// The highest health: the attribute's maximum, 0 while there is no attribute.
    /// </summary>
    public float maxHealth
    {
        get { return CharacterAttribute != null ? CharacterAttribute.MaxValue : 0f; }
    }

    /// <summary>
    /// Take damage whose amount is already adjusted for vulnerabilities.
    /// </summary>
    public void ActualDamage(DamageInfo damageInfo)
    {
        ApplyRawDamage(damageInfo.Amount, damageInfo.Attacker);
    }
}
