/*
 * Keeps the list of payload launcher modules on the player ship, plus a selected index into it,
 * and reports list, selection and payload changes through three Action callbacks. Launchers enter
 * and leave the list through the ship's OnModuleAdded and OnModuleRemoved, which Start subscribes
 * to. Removal and cycling call ValidateCurrentIndex, which steps the selection to a loaded
 * launcher whenever at least one launcher is loaded. TryFire fires only the selected launcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Objects;
using Photon.Pun;
using UnityEngine;
using SYSALIN.Space;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Modules.PayloadLauncher;
using Gameplay.Defects;
using Gameplay.Power;
using Opsive.UltimateCharacterController.Inventory;

using System.Runtime.CompilerServices;

public class ShipPayloadLaunchSystem : SYSALIN.Ship.Modules.SocketContainerSpaceCraft, ISpacecraftSystem
{
   /// <summary>
   /// Awake fills this from the parents, including inactive ones, when it is not set in the
   /// Inspector. Start relies on it being non-null.
   /// </summary>
   [SerializeField] public PlayerControlledShip playerShip;
   /// <summary>
   /// The index can point past the end after a removal until ValidateCurrentIndex or a cycle moves
   /// it.
   /// </summary>
   [NonSerialized] public int SelectedLauncherIndex = 0;
   [NonSerialized] public List<PayloadLauncherModule> Launchers = new();
   public Action<List<PayloadLauncherModule>> OnLauncherListUpdate;
   public Action<int> OnSelectedLauncherIndexUpdate;
   public Action<int, CarryableObject> OnLauncherPayloadChanged;

   [MethodImpl(MethodImplOptions.NoInlining)]
   public void Awake()
   {
      if (playerShip == null)
         playerShip = transform.GetComponentInParent<PlayerControlledShip>(true);
   }

   [MethodImpl(MethodImplOptions.NoInlining)]
   public void Start()
   {
      playerShip.OnModuleAdded += ModuleAdded;
      playerShip.OnModuleRemoved += ModuleRemoved;
   }

   [MethodImpl(MethodImplOptions.NoInlining)]
   public void OnDestroy()
   {
      if (playerShip)
      {
         playerShip.OnModuleAdded -= ModuleAdded;
         playerShip.OnModuleRemoved -= ModuleRemoved;
      }
   }

   [MethodImpl(MethodImplOptions.NoInlining)]
   public void ModuleAdded(CellModule module)
   {
      // Modules that are not payload launchers are ignored here and in ModuleRemoved.
      if (module is not PayloadLauncherModule launcher)
         return;

      // The payload handler is subscribed before the launcher is listed, and
      // LauncherContentChanged reports a change only while the launcher is in the list.
      launcher.OnActiveLoaderPayloadChanged += LauncherContentChanged;
      Launchers.Add(launcher);
      // Listeners receive the live list, not a copy.
      OnLauncherListUpdate?.Invoke(Launchers);
   }

   [MethodImpl(MethodImplOptions.NoInlining)]
   public void ModuleRemoved(CellModule module)
   {
      if (module is not PayloadLauncherModule launcher)
         return;
      
      // The handler is detached before the list check, so a launcher that was never listed is
      // still unsubscribed.
      launcher.OnActiveLoaderPayloadChanged -= LauncherContentChanged;
      var index = Launchers.IndexOf(launcher);
      if (index == -1) return;
      
      Launchers.RemoveAt(index);
      OnLauncherListUpdate?.Invoke(Launchers);
      
      // Example: with three launchers and index 2 selected, removing launcher 2 leaves index 2 out
      // of range. If launcher 1 is loaded, validation steps the index down to 1. If no launcher is
      // loaded, the index stays at 2.
      ValidateCurrentIndex();
   }

   [MethodImpl(MethodImplOptions.NoInlining)]
   public void LauncherContentChanged(PayloadLauncherModule launcher, CarryableObject payload)
   {
      var index = Launchers.IndexOf(launcher);
      if (index == -1) return;

      // Random.Range with int arguments excludes the maximum, so id is 0 to 419. It appears only
      // in the log line.
      int id = UnityEngine.Random.Range(0, 420);
      Debug.Log($"ShipPayloadLaunchSystem][LauncherContentChanged] Payload updated: index:{index} payload:{payload} ,  id [{id}]");
      OnLauncherPayloadChanged?.Invoke(index, payload);
   }

   [MethodImpl(MethodImplOptions.NoInlining)]
   public void CycleUpwards()
   {
      ValidateCurrentIndex();

      // Example: index 0 with three launchers goes to -1 and wraps to 2. With no launchers the
      // index becomes -1, and -1 is what the callback receives.
      SelectedLauncherIndex = (SelectedLauncherIndex - 1);
      if (SelectedLauncherIndex < 0 || Launchers.Count == 0)
         SelectedLauncherIndex = Launchers.Count - 1;

      OnSelectedLauncherIndexUpdate?.Invoke(SelectedLauncherIndex);
   }
   
   [MethodImpl(MethodImplOptions.NoInlining)]
   public void CycleDownwards()
   {
      ValidateCurrentIndex();

      // An empty list returns before the modulo, which would otherwise divide by zero, and no
      // selection update is raised.
      if (Launchers.Count == 0)
         return;
      
      // Example: index 2 with three launchers wraps to 0. Cycling does not skip unloaded
      // launchers; only the next validation does.
      SelectedLauncherIndex = (SelectedLauncherIndex + 1) % Launchers.Count;

      OnSelectedLauncherIndexUpdate?.Invoke(SelectedLauncherIndex);
   }

   [MethodImpl(MethodImplOptions.NoInlining)]
   public void TryFire()
   {
      // When IsValidIndex rejects the selection, for example after it wrapped to -1, nothing is
      // fired.
      if (!Launchers.IsValidIndex(SelectedLauncherIndex))
         return;

      var launcher = Launchers[SelectedLauncherIndex];
      
      launcher.TryFire();
   }

   /// <summary>
   /// Every caller here uses the default false, so the search steps toward lower indices and wraps
   /// to the end. For example, with launchers [loaded, empty, empty] and index 2, the index goes to
   /// 1 and then 0.
   /// </summary>
   [MethodImpl(MethodImplOptions.NoInlining)]
   public void ValidateCurrentIndex(bool searchDownwards = false)
   {
      // Returning when nothing is loaded also guarantees that the loop below ends, because
      // stepping visits every index and at least one launcher holds a payload.
      if (LoadedLaunchersCount() == 0)
         return;

      while (!Launchers.IsValidIndex(SelectedLauncherIndex) || (Launchers.IsValidIndex(SelectedLauncherIndex) && Launchers[SelectedLauncherIndex].ActivePayload == null))
      {
         if (searchDownwards)
            SelectedLauncherIndex = (SelectedLauncherIndex + 1) % Launchers.Count;
         else
         {
            SelectedLauncherIndex = (SelectedLauncherIndex - 1);
            if (SelectedLauncherIndex < 0)
               SelectedLauncherIndex = Launchers.Count - 1;
         }
      }
   }

   [MethodImpl(MethodImplOptions.NoInlining)]
   public int LoadedLaunchersCount()
   {
      // This counts launchers whose ActivePayload is non-null, walking the whole list on each
      // call.
      return Launchers.Count(l => l.ActivePayload != null);
   }
}
