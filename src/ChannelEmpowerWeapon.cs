/*
 * While its effect is applied, this class ability adds a damage-type modifier to a composite
 * weapon, adds a percentage fire-rate stat modifier keyed by the character's name, and listens for
 * the takeover-chair event. Selecting the ability applies the effect. Unselecting it or destroying
 * the object unapplies it, which removes the modifiers and the event registration that Apply
 * added.
 */
using System;
using SYSALIN.Game.Player;
using Gameplay.CompositeWeapons;
using Gameplay.Damage;
using Gameplay.Utilities;
using Opsive.Shared.Events;
using Opsive.UltimateCharacterController.Events;
using Opsive.UltimateCharacterController.Objects;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;
using EventHandler = Opsive.Shared.Events.EventHandler;

public class ChannelEmpowerWeapon : FiniteDurationClassAbility
{
  public DamageType ModifiedDamageType;
  public CompositeWeaponModule currentWeapon;
  public StatMod fireRateMod;

  public override void Awake()
  {
    base.Awake();
  }

  public override void OnClassAbilitySelected()
  {
    base.OnClassAbilitySelected();

    ApplyClassAbilityEffect();
  }

  public override void OnClassAbilityUnselected()
  {
    base.OnClassAbilityUnselected();

    UnapplyClassAbilityEffect();
  }

  public override void OnDestroy()
  {
    base.OnDestroy();

    UnapplyClassAbilityEffect();
  }

  public override void ApplyClassAbilityEffect()
  {
    base.ApplyClassAbilityEffect();

    // Replaces currentWeapon with the CompositeWeaponModule found on its own GameObject. When
    // currentWeapon is already null the call is skipped, and no damage-type modifier is added
    // below.
    currentWeapon?.gameObject.TryGetComponent(out currentWeapon);

    if (currentWeapon != null)
    {
      currentWeapon.DamageType.AddModifier(ModifiedDamageType);
    }

    fireRateMod = PlayerStatManager.FireRate.AddStatMod(BalanceData.EmpowerWeaponFireRateModifier, $"ChannelEmpowerWeapon-{Character.name}", eStatModType.Percent);

    EventHandler.RegisterEvent<TakeoverChair>("SitInTakeoverChair", SittingChairChanged);
  }

  public override void UnapplyClassAbilityEffect()
  {
    base.UnapplyClassAbilityEffect();

    if (currentWeapon != null)
    {
      currentWeapon.DamageType.RemoveModifier(ModifiedDamageType);
    }

    // Keeping the handle lets Unapply remove exactly the modifier Apply added. Clearing it makes a
    // second Unapply, such as OnDestroy after unselection, skip the removal.
    if (fireRateMod != null)
    {
      PlayerStatManager.FireRate.RemoveStatMod(fireRateMod);
      fireRateMod = null;
    }

    EventHandler.UnregisterEvent<TakeoverChair>("SitInTakeoverChair", SittingChairChanged);
  }

  public void SittingChairChanged(TakeoverChair takeoverChair)
  {
    if (currentWeapon != null && takeoverChair != null)
    {
      inputInteractable = takeoverChair.seat.interactAbility;
    }
  }
}
