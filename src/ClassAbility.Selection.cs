using Opsive.UltimateCharacterController.Character.Abilities;

public abstract partial class ClassAbility
{
    /// <summary>
    /// True while the player has this ability selected as its class ability.
    /// </summary>
    public bool IsSelected;

    /// <summary>
    /// The ability that the ability's input is handed to while the character uses an interactable
    /// (such as a seat it sits in); null while none.
    /// </summary>
    public Ability inputInteractable;

    public virtual void OnClassAbilitySelected()
    {
        IsSelected = true;
    }

    public virtual void OnClassAbilityUnselected()
    {
        IsSelected = false;
    }
}
