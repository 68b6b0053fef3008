using Gameplay.CompositeWeapons;
using SYSALIN.Input;
using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// The character's ability while it sits in a turret chair and aims the turret: the seat's
/// sitting ability (the turret chair starts it in place of SittingInChair, so leaving it frees
/// the seat) and its input ability, as ControllingHelm is the helm's. While it runs, the gunner's
/// turret keys of the in-space map go to the seat's turret as weapon actions.
/// </summary>
public class TurretAbility : SittingInChair
{
    /// <summary>
    /// The held turn axes: pitch (vertical) in x, yaw (horizontal) in y.
    /// </summary>
    private Vector2 turn;

    public CompositeWeaponModule Turret => ((TurretChair)chair).Turret;

    public override void AbilityStarted()
    {
        base.AbilityStarted();
        InputActionReferences.actionMap.actionTriggered += OnInput;
    }

    public override void AbilityStopped(bool force)
    {
        Turret.SendInput(WeaponActionType.Shoot, false);
        Turret.SendInput(WeaponActionType.AltSecondary, false);
        turn = Vector2.zero;
        InputManager.SetScopeActiveButton(false);
        InputActionReferences.actionMap.actionTriggered -= OnInput;
        base.AbilityStopped(force);
    }

    /// <summary>
    /// Turns the turret each frame by the held axes at its rotation speed, in degrees a second,
    /// divided by the pivot's zoom modifier while the scope zooms.
    /// </summary>
    public override void Update()
    {
        if (turn == Vector2.zero)
        {
            return;
        }
        var turret = Turret;
        var zoom = turret.ActiveOutsideElementCollection.Scope.IsZoomed ? turret.pivot.RotationZoomModifier : 1f;
        turret.SendInput(WeaponActionType.TorpedoWeapon, turn * (turret.RotationSpeed.Value / zoom * Time.deltaTime));
    }

    /// <summary>
    /// Fire engages the turret's trigger while pressed; reload reloads on the press and tries the
    /// active reload on the release; the horizontal and vertical axes are held as the turret's
    /// yaw and pitch turn; alternate fire holds the scope's zoom button.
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
            Turret.SendInput(WeaponActionType.Shoot, context.performed);
        }
        else if (IsAction(context, references.Reload))
        {
            Turret.SendInput(WeaponActionType.AltSecondary, context.performed);
        }
        else if (IsAction(context, references.Horizontal))
        {
            turn.y = context.ReadValue<float>();
        }
        else if (IsAction(context, references.Vertical))
        {
            turn.x = context.ReadValue<float>();
        }
        else if (IsAction(context, references.AlternateFire))
        {
            InputManager.SetScopeActiveButton(context.performed);
        }
    }

    private static bool IsAction(InputAction.CallbackContext context, InputActionReference reference)
    {
        return reference != null && context.action == reference.action;
    }
}
