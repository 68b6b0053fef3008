using Gameplay.CompositeWeapons;
using Opsive.UltimateCharacterController.Character.Abilities;
using SYSALIN.Input;
using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// The character's ability while it sits in a turret chair and aims the turret: the seat's input
/// ability, as ControllingHelm is the helm's. While it runs, the gunner's turret keys of the
/// in-space map go to the seat's turret as weapon actions.
/// </summary>
public class TurretAbility : Ability, IRequiresActivationSource
{
    public TurretChair chair;

    public override bool IsConcurrent => true;

    public IAbilityActivator AbilityActivator { get => chair; set => chair = value as TurretChair; }

    public InputActionReferences InputActionReferences => InputActionReferenceCache.GetReference<InSpaceControlsInputActionMap>();

    public override void AbilityStarted()
    {
        base.AbilityStarted();
        InputActionReferences.actionMap.actionTriggered += OnInput;
    }

    public override void AbilityStopped(bool force)
    {
        InputActionReferences.actionMap.actionTriggered -= OnInput;
        base.AbilityStopped(force);
    }

    /// <summary>
    /// Fire engages the turret's trigger while pressed; reload reloads on the press and tries the
    /// active reload on the release; the horizontal and vertical axes turn the turret's yaw and
    /// pitch by their value, in degrees.
    /// </summary>
    public void OnInput(InputAction.CallbackContext context)
    {
        if (context.started)
        {
            return;
        }
        var references = InputActionReferences;
        if (IsAction(context, references.Fire))
        {
            chair.Turret.SendInput(WeaponActionType.Shoot, context.performed);
        }
        else if (IsAction(context, references.Reload))
        {
            chair.Turret.SendInput(WeaponActionType.AltSecondary, context.performed);
        }
        else if (context.performed && IsAction(context, references.Horizontal))
        {
            chair.Turret.SendInput(WeaponActionType.TorpedoWeaponYaw, new Vector2(0f, context.ReadValue<float>()));
        }
        else if (context.performed && IsAction(context, references.Vertical))
        {
            chair.Turret.SendInput(WeaponActionType.TorpedoWeaponPitch, new Vector2(context.ReadValue<float>(), 0f));
        }
    }

    private static bool IsAction(InputAction.CallbackContext context, InputActionReference reference)
    {
        return reference != null && context.action == reference.action;
    }
}
