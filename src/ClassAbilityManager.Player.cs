using System.Collections.Generic;
using System.Linq;
using SYSALIN.Game.Player;
using SYSALIN.Input;
using UnityEngine.InputSystem;

public partial class ClassAbilityManager
{
    /// <summary>
    /// The local player whose class abilities this manager holds; null on a remote character.
    /// </summary>
    public LocalPlayer localPlayer => locomotion != null ? locomotion.GetComponent<LocalPlayer>() : GetComponentInParent<LocalPlayer>();

    /// <summary>
    /// The class-ability key (the game's UseClassAbility action) while it is bound; null otherwise.
    /// </summary>
    public InputAction _classAbilityKey;

    /// <summary>
    /// Hands the local player's class-ability key to the character's class abilities: the key
    /// going down to ActivationKeyPressed, let go to ActivationKeyLetGo.
    /// </summary>
    public void BindClassAbilityKey()
    {
        _classAbilityKey = InputService.Instance.InputActionReferences?.UseClassAbility?.action;
        if (_classAbilityKey == null) return;
        _classAbilityKey.started += OnClassAbilityKeyPressed;
        _classAbilityKey.canceled += OnClassAbilityKeyLetGo;
    }

    public void OnDestroy()
    {
        if (_classAbilityKey == null) return;
        _classAbilityKey.started -= OnClassAbilityKeyPressed;
        _classAbilityKey.canceled -= OnClassAbilityKeyLetGo;
        _classAbilityKey = null;
    }

    public void OnClassAbilityKeyPressed(InputAction.CallbackContext context)
    {
        foreach (ClassAbility ability in ClassAbilities())
            ability.ActivationKeyPressed(context);
    }

    public void OnClassAbilityKeyLetGo(InputAction.CallbackContext context)
    {
        foreach (ClassAbility ability in ClassAbilities())
            ability.ActivationKeyLetGo(context);
    }

    /// <summary>
    /// Hands each physics step to the character's class abilities.
    /// </summary>
    public void FixedUpdate()
    {
        foreach (ClassAbility ability in ClassAbilities())
            ability.FixedUpdate();
    }

    private IEnumerable<ClassAbility> ClassAbilities()
    {
        return locomotion != null ? locomotion.Abilities.OfType<ClassAbility>().ToArray() : Enumerable.Empty<ClassAbility>();
    }
}
