using SYSALIN.Client.Player.Interactions;
using Gameplay.Carryables;
using Client.Player.Interactions;
using UnityEngine;

namespace SYSALIN.Client.Ship.Interactions
{
    /// <summary>
    /// Interactable for a carryable socket; the socket actor is assigned from outside after
    /// creation.
    /// </summary>
    public class SocketInteractable : AbstractInteractable
    {
        public CarryablesSocketActor SocketActor { get; set; }

        public void SetSocketActor(CarryablesSocketActor carryablesSocketActor) => SocketActor = carryablesSocketActor;
    }
}
