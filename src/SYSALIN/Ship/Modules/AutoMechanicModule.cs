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
    /// <summary>
    /// Applies auto-mechanic actions. The master client picks the action, and an RPC then fires its
    /// completion callback on every client.
    /// </summary>
    public partial class AutoMechanicModule : CellModule
    {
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
            // Registers Effectivity with the context's effectiveness, mapped through _ * 100f; for
            // example, 0.5 becomes 50.
            CellModuleContext.moduleEffectiveness.RegisterModifiable(ref Effectivity, _ => _ * 100f);
        }

        public override void Start()
        {
            playerShip = GetComponentInParent<Space.PlayerControlledShip>();
            // Without a parent PlayerControlledShip, or when the defect controller is a different
            // type, this stays null.
            defectDamageController = null != playerShip
                ? playerShip.defectController as Gameplay.Defects.PlayerShipDefectDamageController
                : null;
        }

        public void MasterClientTriggerMechanicEffect(AutoMechanicAction action)
        {
            // The index travels as a byte, so only the first 256 actions can be sent. An action
            // missing from the list gives IndexOf -1, which casts to 255.
            photonView.RPC(nameof(InformOfRepair), RpcTarget.All, (byte)actions.IndexOf(action));
        }
        
        [PunRPC]
        public void InformOfRepair(byte index)
        {
            var action = actions[index];
            action.onActionCompleted?.Invoke();
        }

        public void FixDefect() { }

        public void FixTrim() { }

        public void FixThrusterBooster() { }
    }
}
