/*
 * A tactical scanner module. Start registers a network use-event handler on its game object. On
 * the server, a powered scanner used with a carryable that is not flagged to ignore raycasts
 * switches off, schedules TurnOn after the cooldown and runs a network scan sweep. EffectRadius
 * reads and writes ScanSweepRadius.
 */
using SYSALIN.Ship.Abilities;
using Gameplay.Carryables;
using SYSALIN.Objects;
using Gameplay.Utilities;
using Opsive.Shared.Events;
using Photon.Pun;
using UnityEngine;
using UnityEngine.Events;

namespace SYSALIN.Ship.Modules
{
    public partial class TacticalScannerModule : CellModule
    {
        public ModifiableFloat EffectRadius
        {
            get => ScanSweepRadius;
            set => ScanSweepRadius = value;
        }

        public ModifiableFloat ScanSweepRadius = 300f;
        public ModifiableFloat ScanSweepCooldownDuration = 4f;

        public UnityEvent OnLaunched;

        public override void Start()
        {
            base.Start();

            EventHandler.RegisterEvent(gameObject, EventNames.c_CharacterA_OnUseOnNetwork_C_CarryableObject,
                (Opsive.Shared.Game.Character character, CarryableObject carryableObject) =>
                {
                    // Clients return here. A carryable that is not an IRaycastCarryable gives
                    // null, so it is not treated as ignored.
                    if (!SYSALIN.Client.CG_Client.IsServer || (carryableObject as IRaycastCarryable)?._raycastIgnore == true)
                        return;

                    if (!(SYSALIN.Client.CG_Client.IsServer && IsPowered))
                    {
                        return;
                    }

                    TurnOff();
                    // MonoBehaviour.Invoke calls TurnOn after ScanSweepCooldownDuration seconds, 4
                    // by default, so the scanner stays off for that long.
                    Invoke(nameof(TurnOn), ScanSweepCooldownDuration);

                    ScanSweepOnNetwork();
                });
        }
    }
}
