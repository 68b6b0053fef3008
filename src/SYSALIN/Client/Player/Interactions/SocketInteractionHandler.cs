/*
 * Tracks which socket the player hovers and what was carried at that moment, so a socket's
 * Hovering flag follows both. UpdateHoveredSocket moves the flag from the previous socket to the
 * new one unless the socket and the payload are both unchanged. The carrier callbacks rerun that
 * check when the payload changes, or clear hovering when it becomes null.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Ship.Hull;
using SYSALIN.Objects;
using Gameplay.Carryables;

namespace SYSALIN.Client.Player.Interactions
{
    public class SocketInteractionHandler
    {
        public SocketInteractable _lastHoveredSocket;
        public CarryableObject _lastHoveredSocketPayload;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnCarrierPayloadChanged(ICarrier carrier, CarryableObject __)
        {
            // Passes the same socket again, so only a payload change can cause a refresh.
            this.UpdateHoveredSocket(_lastHoveredSocket);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnCarrierPayloadChangedToNull(ICarrier carrier, CarryableObject __)
        {
            this.ResetHover();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateHover()
        {
            if (this._lastHoveredSocket is null)
            {
                return;
            }
            
            // Passing default moves hovering off the current socket and stores null as the last
            // socket.
            UpdateHoveredSocket(default);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ResetHover()
        {
            if (this._lastHoveredSocket == null)
            {
                return;
            }
            
            this._lastHoveredSocket.Hovering = false;
            this._lastHoveredSocket = null;
            this._lastHoveredSocketPayload = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateHoveredSocket(SocketInteractable socketInteractable)
        {
            // Returns early when ShouldUpdateHoveredSocket reports the same socket and the same
            // payload.
            if (ShouldUpdateHoveredSocket(socketInteractable)) 
                return;
            
            if (this._lastHoveredSocket is not null)
            {
                this._lastHoveredSocket.Hovering = false;
            }

            if (socketInteractable != null)
            {
                socketInteractable.Hovering = true;
            }

            this._lastHoveredSocket = socketInteractable;
            // The payload is stored with the socket so the next call can tell whether only the
            // carried object changed.
            this._lastHoveredSocketPayload = GrabHandler.Instance.CurrentPayload;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ShouldUpdateHoveredSocket(SocketInteractable socketInteractable)
        {
            // Compares references, so a null socket matches a null last socket.
            bool socketStayed = ReferenceEquals(socketInteractable, this._lastHoveredSocket);
            bool payloadSwitched = GrabHandler.Instance.CurrentPayload != _lastHoveredSocketPayload;
            
            return socketStayed && !payloadSwitched;
        }
    }
}
