/*
 * Shield-terminal panel that counts powered socket diodes. When the module is a shield module with
 * a carryable in its first socket, it writes a one-time repair message to the ship log: critical
 * when no diode is lit, or minor with a percentage when some but not all are lit. Socket insert
 * and eject events on a socketed module only mark the panel for the throttled refresh. The
 * module's hasBeenCalledForRepair flag keeps the message from repeating.
 */
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Modules.Shield;
using SYSALIN.Network;
using Gameplay.Carryables;
using SYSALIN.Game.Player;
using SYSALIN.Objects;
using SYSALIN.Ship.Repair;
using UnityEngine;

namespace SYSALIN.Client.Ship.Views
{
    public class DefenceTerminalDiodes : AbstractModuleDiodes
    {
        [Header("Alarm diodes")]
        [Header("Index must match that of ShieldModule's sockets!")]
        [SerializeField] public Diode[] socketDiodes;
        [SerializeField] public Diode repairDiode;


        public override void Start()
        {
            base.Start();

            // Socket events are only subscribed when the module is socketed.
            if (module.IsSocketed)
            {
                listeners.Subscribe(module.socket.onCarryableInserted, OnCarryableInserted);
                listeners.Subscribe(module.socket.onCarryableEjected, OnCarryableEjected);
            }

            UpdateDiodes();
        }


        public void OnCarryableInserted(ICarryablesSocket socket, SYSALIN.Game.Player.Player __, CarryableObject ___)
        {
            MarkDiodesForUpdate();
        }


        public void OnCarryableEjected(ICarryablesSocket socket, CarryableObject __)
        {
            MarkDiodesForUpdate();
        }


        public override void SetPowerStateOfAllDiodes(bool isPowered)
        {
            foreach (var diode in socketDiodes)
            {
                diode.SetPowerState(isPowered);
            }
        }


        public void OnRepairObjectStateChanged(RepairObject repairObject)
        {
            // The cast throws if the object is not a RepairModule; the null branch is reached only
            // for a null argument.
            RepairModule repairModule = (RepairModule)repairObject;
            if (repairModule == null)
            {
                Debug.LogError($"{name} has {nameof(OnRepairObjectStateChanged)} listener that " +
                               $"received an event with null-argument.");
                return;
            }

            UpdateDiodes();
        }


        public override void UpdateDiodes()
        {
            int lit = 0;
            foreach (var diode in socketDiodes)
            {
                if (diode.IsDiodePowered)
                {
                    lit++;
                }
            }


            // Horizontal property must match!
            var sm = ReferenceEquals(module, null) ? null : (ShieldModule)module;
            // Only the first shield socket decides whether a carryable is present.
            var socket = ReferenceEquals(sm, null) || sm.sockets == null ? null : sm.sockets[0];
            CarryableObject swobj = ReferenceEquals(socket, null) ? null : socket.InsertedCarryable;
            if (lit == 0)
            {
                // Critical sick damage
                if (!ReferenceEquals(sm, null) && !ReferenceEquals(swobj, null))
                {
                    // Once the flag is set, neither branch logs again until something else clears
                    // it.
                    if (!module.hasBeenCalledForRepair)
                    {
                        ((DamageableShipObject)module.Ship).AddMessageToShipLog($"{module.name} critical damage. Main shields offline. Repair or replace.");
                        module.hasBeenCalledForRepair = true;
                    }
                }
            }
            else if (lit < socketDiodes.Length)
            {
                // Minor sick damage
                if (!ReferenceEquals(sm, null) && !ReferenceEquals(swobj, null))
                {
                    if (!module.hasBeenCalledForRepair)
                    {
                        ((DamageableShipObject)module.Ship).AddMessageToShipLog($"{module.name} minor damage. Main shield level is {Mathf.FloorToInt((float)lit / socketDiodes.Length * 100)} percent. Repair or replace.");
                        module.hasBeenCalledForRepair = true;
                    }
                }
            }
        }
    }
}
