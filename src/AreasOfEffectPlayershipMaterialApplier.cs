/*
 * Turns the _Wind float on a list of materials on or off when the area raises its
 * PlayershipApplicationChange event. Start registers the handler on that area and event name, and
 * OnDestroy unregisters the same pair.
 */
using System.Collections.Generic;

using Gameplay.SectorGameplay;
using Opsive.Shared.Events;
using UnityEngine;

public class AreasOfEffectPlayershipMaterialApplier : MonoBehaviour
{
  public AreaStatEffectApplier Area;
  public List<Material> MaterialsToApply = new();

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public void Start()
  {
    EventHandler.RegisterEvent<SYSALIN.Space.PlayerControlledShip, bool>(Area, "PlayershipApplicationChange", PlayerShipApplicationStateChanged);
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public void OnDestroy()
  {
    EventHandler.UnregisterEvent<SYSALIN.Space.PlayerControlledShip, bool>(Area, "PlayershipApplicationChange", PlayerShipApplicationStateChanged);
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public void PlayerShipApplicationStateChanged(SYSALIN.Space.PlayerControlledShip playerShip, bool isApplied)
  {
    // Every listed material gets the same value whichever ship is passed: 1 when isApplied is
    // true, 0 when false.
    foreach(var material in MaterialsToApply)
    {
      material.SetFloat("_Wind", isApplied ? 1 : 0);
    }
  }
}
