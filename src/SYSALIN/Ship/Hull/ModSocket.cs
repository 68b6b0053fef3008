using System.Collections.Generic;
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Ship.Modules;
using SYSALIN.Space;
using Gameplay.CompositeWeapons;
using UnityEngine;
using UnityEngine.Serialization;
using Gameplay.Carryables;
using SYSALIN.Objects;
using Gameplay.Utilities;

namespace SYSALIN.Ship.Hull {
  ///<summary>   Socket that applies carrier carryable as mods for weapons. </summary>
  public partial class ModSocket : CarryablesSocket {
    public OrbitObject StatObject;

    /// <summary>
    /// When set, mods go to this socket's own stat collection instead of its stat containers.
    /// </summary>
    public bool createOrbitObject;

    /// <summary>
    /// Self ownership lets the installing player own the payload directly. A SpacePlatform parent,
    /// when one exists, replaces StatObject.
    /// </summary>
    public override void Start() {
      base.Start();
      CarryablesSocketActor.ownershipOperations = CarryablesSocketActor.OwnershipOperations.Self;

      OnAcquireCarryable += OnCarryableAcquired;
      OnRemoveCarryable += OnCarryableRemoved;

      var sp = transform.GetComponentInParent<Gameplay.SpacePlatforms.SpacePlatform>();
      if (sp != null) {
        StatObject = sp.GetComponentInParent<OrbitObject>();
      }
    }

    /// <summary>
    /// Returns early unless the held carryable has a CompositeWeaponAttachment, since its Config
    /// supplies the mod that is applied and reported.
    /// </summary>
    public void OnCarryableAcquired(ICarrier carrier, CarryableObject carryable, ICarrier previousCarrier) {
      // Skip if no rand or stats. Prevents lint on spawns.
      if (CarryablesSocketActor.carrier?.CarryableHandler?.Carryable == null ||
         CarryablesSocketActor.carrier?.CarryableHandler?.Carryable?.GetComponent<CompositeWeaponAttachment>() == null)
        return;

      CarryableMod mod = carryable.GetComponent<CompositeWeaponAttachment>().Config;
      mod.Modifiers?.ForEach(statMod => statMod.SetSource(mod));
      SendAnalytics(mod, true);
      if (Module is CompositeWeaponModule weapon)
        weapon.ApplyElementModCollection(weapon.Stats, mod, mod.Modifiers);
      else
        ApplyMods(mod.Modifiers);
    }

    public void SendAnalytics(CarryableMod mod, bool wasInstalled) {
      PaintModifier.AnalyticsTracker(Module);
      ClientAnalytics.TrackWeaponModded(Module.Ship, mod, wasInstalled);
    }

    /// <summary>   Executes the 'carryable removed' action: the mod's modifiers come off where ApplyMods put them. </summary>
    /// <param name="carrier">     The carrier. </param>
    /// <param name="carryable">   The carryable. </param>
    public void OnCarryableRemoved(ICarrier carrier, CarryableObject carryable) {

      var attachment = carryable.GetComponent<CompositeWeaponAttachment>();
      if (attachment == null)
        return;
      CarryableMod mod = attachment.Config;
      SendAnalytics(mod, false);
      foreach (StatCollection stats in createOrbitObject ? new[] { statCollection } : Stats.GetStatContainers)
        stats?.RemoveModifier(mod);
      if (Module is CompositeWeaponModule weapon)
        weapon.Stats.RemoveModifier(mod);
    }

    /// <summary>
    /// A null list only logs a warning. With createOrbitObject set, mods go to this object's own
    /// collection; otherwise they go to every container in Stats.
    /// </summary>
    public void ApplyMods(List<StatMod> mods) {
      // No TargetStats declared.
      if (mods == null) {
        Debug.LogWarning("No payload, applying ship stats as default!");
        return;
      }
      // 1 Target Stats found.
      else if (createOrbitObject) {
        statCollection?.ApplyModsAsync(mods);
      }
      else {
        // GameSessionSector for Universe level, Asteroids
        foreach (StatCollection send in Stats.GetStatContainers) {
          send?.ApplyModsAsync(mods);
        }
      }
    }
  }
}
