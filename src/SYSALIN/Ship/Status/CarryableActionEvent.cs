/*
 * Fires when a configured carryable is inserted into, or ejected from, a configured player module.
 * Setup subscribes one handler chosen by triggerAction. Both handlers share
 * AreTriggerConditionsCorrect, which checks the carryable, then the module, then the optional
 * socket positions.
 */
using SYSALIN.Network;
using SYSALIN.Client;
using SYSALIN.Client.Utils;
using SYSALIN.Game.Player;
using SYSALIN.Objects;
using SYSALIN.Ship.Modules;
using FMOD.Studio;
using Gameplay.Carryables;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;

namespace SYSALIN.Ship.Status
{
    public class CarryableActionEvent : AbstractShipStatusEvent
    {
        public enum TriggerAction { Inserted, Ejected }

        [SerializeField] public CsObjectReference carryableRequired;
        [SerializeField] public TriggerAction triggerAction;
        [SerializeField] public CsObjectReference moduleTarget;
        [SerializeField, Space] public int[] socketIndexes;


        public override void Setup(ModelEventBus mb, ViewEventBus vb)
        {
            switch (triggerAction)
            {
                case TriggerAction.Inserted:
                    mb.OnCarryableInserted.Listen(OnCarryableInserted, _listeners);
                    break;
                case TriggerAction.Ejected:
                    mb.OnCarryableEjected.Listen(OnCarryableEjected, _listeners);
                    break;
                default:
                    break;
            }

            base.Setup(mb, vb);
        }

        public void OnCarryableEjected(ICarryablesSocket socket, CarryableObject carryable)
        {
            if (!AreTriggerConditionsCorrect(socket, carryable))
                return;

            Fire();
        }

        /// <summary>
        /// The inserting player is not part of the match.
        /// </summary>
        public void OnCarryableInserted(ICarryablesSocket socket, Player player, CarryableObject carryable)
        {
            if (!AreTriggerConditionsCorrect(socket, carryable))
                return;

            Fire();
        }

        public bool AreTriggerConditionsCorrect(ICarryablesSocket socket, CarryableObject c)
        {
            if (carryableRequired.GetActual<CarryableObject>() != c)
                return false;

            // A socket that is not a PlayerModule casts to null and is compared as null.
            if (moduleTarget.GetActual<PlayerModule>() != socket as PlayerModule)
                return false;

            // With no indexes configured, any position in the target module counts.
            if (socketIndexes is not {Length: >0})
                return true;


            // Indexes are tried in order, and the first hit wins. Example: socketIndexes {0,5}
            // with CarryableCount 3. If slot 0 holds c, the check returns true. Otherwise index 5
            // is out of range, so an error is logged and the check returns false.
            foreach (var idx in socketIndexes)
            {
                if (idx < 0 || idx >= socket.CarryableCount)
                {
                    Debug.LogError($"invalid socket index, {idx} out of bounds ({socket.CarryableCount})", socket.DebugInfo());
                    return false;
                }

                if (socket.GetCarryableAtIndex(idx) == c)
                    return true;
            }

            return false;
        }
    }
}
