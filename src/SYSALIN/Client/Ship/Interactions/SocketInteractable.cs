/*
 * Interactable for a socket that keeps a reference to its CarryablesSocketActor and a Hovering
 * flag. HoveringChanged is raised with the new value only when the flag actually changes.
 */
using SYSALIN.Client.Player.Interactions;
using Gameplay.Carryables;
using Client.Player.Interactions;
using UnityEngine;

namespace SYSALIN.Client.Ship.Interactions
{
    public class SocketInteractable : AbstractInteractable
    {
        public CarryablesSocketActor SocketActor { get; set; }

        public void SetSocketActor(CarryablesSocketActor carryablesSocketActor) => SocketActor = carryablesSocketActor;

        public bool _hovering;

        public event System.Action<bool> HoveringChanged;

        /// <summary>
        /// True while the player points at this socket with something to put in.
        /// </summary>
        public bool Hovering
        {
            get => _hovering;
            set
            {
                // Setting the same value does nothing, so listeners see only transitions.
                if (_hovering == value)
                {
                    return;
                }

                _hovering = value;
                HoveringChanged?.Invoke(value);
            }
        }
    }
}
