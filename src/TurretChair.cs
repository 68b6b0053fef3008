/*
 * A takeover chair whose module is a composite weapon. The seat ability becomes TurretAbility.
 * Input enables the clicker only while the weapon can fire. Local take and free hand turret
 * control to or from the player and publish WeaponControlToggle.
 */
using System;
using Cinemachine;
using Gameplay.CompositeWeapons;
using Gameplay.SpacePlatforms;
using Opsive.UltimateCharacterController.Character;
using Opsive.UltimateCharacterController.Utility.ObjectPoolEditor;
using UnityEngine;
using UnityEngine.Serialization;

public partial class TurretChair : TakeoverChair, ITurretController
{
    [field: SerializeField]
    public string[] controllingTurretStates { get; }

    public CompositeWeaponModule Turret => Module as CompositeWeaponModule;

    public override Type[] ActivatedAbilityTypes => new[] { typeof(TurretAbility) };

    public void SendInput(WeaponActionType type, object data)
    {
        // The clicker is active only for input other than Action, and only while the current
        // physical weapon can fire.
        Clicker.SetButtonState(type != WeaponActionType.Action && Turret.CurrentPhysicalWeapon.CheckIfCanFire());
    }

    public void TogglePivot()
    {
        Turret.ChangeCameraMode();
    }

    /// <summary>
    /// The local player took the seat: they control its weapon.
    /// </summary>
    public override void OnChairTakenLocal()
    {
        // The base hook runs first and resets the carrier and seat abilities, then the turret is
        // handed to the local player.
        base.OnChairTakenLocal();
        Turret.PlayerTakeoverLocal();
        SYSALIN.MessageController.WeaponControlToggle.Publish(Turret, true);
    }

    /// <summary>
    /// The local player left the seat: they no longer control its weapon.
    /// </summary>
    public override void OnChairFreedLocal()
    {
        // The base hook restores availability and the carrier before the turret is released.
        base.OnChairFreedLocal();
        Turret.PlayerFreeLocal();
        SYSALIN.MessageController.WeaponControlToggle.Publish(Turret, false);
    }
}
