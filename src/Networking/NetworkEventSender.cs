using ExitGames.Client.Photon;
using Networking.Events;
using Photon.Pun;
using Photon.Realtime;

namespace Networking
{
    /// <summary>
    /// Sends named interaction events to every client in the room, this one included.
    /// </summary>
    public static class NetworkEventSender
    {
        public static void SendEvent(string interactionEvent)
        {
            var options = new RaiseEventOptions { Receivers = ReceiverGroup.All };
            PhotonNetwork.RaiseEvent((byte)NetworkEvent.InteractionEvent, interactionEvent, options, SendOptions.SendReliable);
        }
    }
}
