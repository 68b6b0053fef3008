using Opsive.UltimateCharacterController.Character.Abilities;

public partial class UsingFlashlight
{
    /// <summary>
    /// Set while the inventory forces the held items off; the flashlight cannot start then.
    /// </summary>
    public bool InventoryForceUnEquipAbility { get; set; }

    /// <summary>
    /// The ability the character started last among its active ones; null when none is active.
    /// </summary>
    public Ability currentAbility
    {
        get
        {
            var active = m_CharacterLocomotion != null ? m_CharacterLocomotion.ActiveAbilities : null;
            return active != null && active.Length > 0 ? active[active.Length - 1] : null;
        }
    }
}
