/*
 * Runs a set of timed repair actions on the player ship that contains this module. Start finds the
 * ship, its defect controller and its thruster booster controller, then gives each action its list
 * index and hooks its interval event. When an interval ends, only the master client carries out
 * the repair that the index selects, then sends an RPC to all clients, where the action's
 * completion callback runs. Effectivity is created in Awake and registered with the module's
 * effectiveness.
 */
using SYSALIN.Ship.Modules.AutoMechanic;
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Gameplay.Utilities;
using DG.Tweening;
using Gameplay.Tags;
using Photon.Pun;
using SYSALIN.Object;
using SYSALIN.Ship.Abilities;
using SYSALIN.Ship.Repair;

namespace SYSALIN.Ship.Modules
{
    public partial class AutoMechanicModule : CellModule
    {
        /// <summary>
        /// Actions are matched by list index: 0 fixes defects, 1 fixes trim and 2 fixes thruster
        /// boosters; indices 3 and up (Off to Overdrive) match no case in OnActionInterval and only
        /// trigger the completion RPC.
        /// </summary>
        public enum SwitchMode : byte { Defect, Trim, ThrusterBooster, Off, Reduced, Run, Overdrive }

        [SerializeField] public List<AutoMechanicAction> actions;
        public ModifiableFloat Effectivity;
        [SerializeField] public CsTag TrimTag;
        public Space.PlayerControlledShip playerShip;
        public Gameplay.Defects.PlayerShipDefectDamageController defectDamageController;
        public ThrusterBoosterController thrusterBoosterController;

        public override void Awake()
        {
            base.Awake();

            Effectivity = new ModifiableFloat();
            // The function passed here multiplies by 100, so an effectivity of 0.5 maps to 50.
            CellModuleContext.moduleEffectiveness.RegisterModifiable(ref Effectivity, _ => _ * 100f);
        }

        public override void Start()
        {
            playerShip = GetComponentInParent<Space.PlayerControlledShip>();
            // The cast gives null when the ship's defect controller is of another type, and
            // FixDefect then does nothing.
            defectDamageController = null != playerShip
                ? playerShip.defectController as Gameplay.Defects.PlayerShipDefectDamageController
                : null;
            // A controller assigned in the Inspector is kept; only a missing one is looked up
            // below the ship.
            if (thrusterBoosterController == null && playerShip != null)
            {
                thrusterBoosterController = playerShip.GetComponentInChildren<ThrusterBoosterController>();
            }

            for (int i = 0; i < actions.Count; i++)
            {
                var action = actions[i];
                action.Init(this, (byte)i);
                // action is declared inside the loop body, so each lambda captures its own action
                // rather than the last one.
                action.OnIntervalActivation += () => OnActionInterval(action);
            }
        }

        /// <summary>
        /// An action's interval has run out: the master makes the fix the action stands for (its
        /// index: defect, trim or thruster booster) and tells every client.
        /// </summary>
        public void OnActionInterval(AutoMechanicAction action)
        {
            // Repairs happen once, on the master; other clients learn of them only through
            // InformOfRepair.
            if (!PhotonNetwork.IsMasterClient)
            {
                return;
            }

            switch ((SwitchMode)action.Index)
            {
                case SwitchMode.Defect:
                    FixDefect();
                    break;
                case SwitchMode.Trim:
                    FixTrim();
                    break;
                case SwitchMode.ThrusterBooster:
                    FixThrusterBooster();
                    break;
            }

            MasterClientTriggerMechanicEffect(action);
        }

        public void MasterClientTriggerMechanicEffect(AutoMechanicAction action)
        {
            // RpcTarget.All includes the master itself, so its completion callback runs through
            // the same path as every other client's.
            photonView.RPC(nameof(InformOfRepair), RpcTarget.All, (byte)actions.IndexOf(action));
        }
        
        [PunRPC]
        public void InformOfRepair(byte index)
        {
            var action = actions[index];
            action.onActionCompleted?.Invoke();
        }

        /// <summary>
        /// Repairs one stage of a random active defect of the ship.
        /// </summary>
        public void FixDefect()
        {
            if (defectDamageController != null && defectDamageController.GetActiveDefects().TryRandomElement(out var defect))
            {
                defect.OnCrypticSuccess(defect.cryptic);
            }
        }

        /// <summary>
        /// Makes a failed engine trim of the ship (an enhancement with the trim tag) ready again.
        /// </summary>
        public void FixTrim()
        {
            if (playerShip == null || TrimTag == null)
            {
                return;
            }

            var failed = playerShip.GetComponentsInChildren<Gameplay.Enhancements.Enhancement>()
                .Where(e => e.CsTags != null && e.CsTags.Contains(TrimTag) && e.State == Gameplay.Enhancements.EnhancementState.Failed);
            if (failed.TryRandomElement(out var trim))
            {
                trim.RequestStateChange(Gameplay.Enhancements.EnhancementState.Inactive, 1f);
            }
        }

        /// <summary>
        /// Charges a powered, uncharged thruster booster at once, on every client.
        /// </summary>
        public void FixThrusterBooster()
        {
            var booster = thrusterBoosterController != null ? thrusterBoosterController.GetRandomUnchargedAndPoweredBooster() : null;
            if (booster != null && booster.TryGetComponent(out ThrusterBoosterPun boosterPun))
            {
                boosterPun.photonView.RPC(nameof(ThrusterBoosterPun.SetChargedImmediate), RpcTarget.All);
            }
        }
    }
}
