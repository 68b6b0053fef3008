using Photon.Pun;
using Photon.Realtime;

namespace Gameplay.Perks
{
    /// <summary>
    /// Where components sign up for the room's network events.
    /// </summary>
    public static class EventsAPI
    {
        public static RoomEvents Events { get; } = new RoomEvents();

        /// <summary>
        /// The room callbacks: a subscriber hears every change of the room's properties.
        /// </summary>
        public class RoomEvents
        {
            public void SubscribeToRoomPropertiesUpdate(IInRoomCallbacks target)
            {
                PhotonNetwork.AddCallbackTarget(target);
            }

            public void UnsubscribeFromRoomPropertiesUpdate(IInRoomCallbacks target)
            {
                PhotonNetwork.RemoveCallbackTarget(target);
            }
        }
    }
}
