namespace SYSALIN.Game.Player
{
    using System;
    using ExitGames.Client.Photon;
    using Photon.Pun;
    using Photon.Realtime;

    /// <summary>
    /// The player's custom properties, kept on its Photon player: read by key, and followed as
    /// they change.
    /// </summary>
    public partial class Player
    {
        /// <summary>
        /// The value under the key; the type's default when it is missing or of another type.
        /// </summary>
        public T GetCustomProperties<T>(string key)
        {
            Hashtable properties = PhotonPlayer?.CustomProperties;
            if (properties != null && properties.TryGetValue(key, out object value) && value is T typed)
                return typed;
            return default;
        }

        /// <summary>
        /// Calls the handler with the new value whenever this player's property under the key
        /// changes, until the returned subscription is disposed.
        /// </summary>
        public IDisposable ListenForLocal<T>(string key, Action<T> handler)
        {
            var listener = new PropertyListener<T>(this, key, handler);
            PhotonNetwork.AddCallbackTarget(listener);
            return listener;
        }

        /// <summary>
        /// The same for a property that holds a player, for handlers given as a method.
        /// </summary>
        public IDisposable ListenForLocal(string key, Action<Player> handler)
        {
            return ListenForLocal<Player>(key, handler);
        }

        /// <summary>
        /// Passes one property's changes of one player on to a handler.
        /// </summary>
        public sealed class PropertyListener<T> : IInRoomCallbacks, IDisposable
        {
            private readonly Player _player;
            private readonly string _key;
            private Action<T> _handler;

            public PropertyListener(Player player, string key, Action<T> handler)
            {
                _player = player;
                _key = key;
                _handler = handler;
            }

            public void OnPlayerPropertiesUpdate(Photon.Realtime.Player targetPlayer, Hashtable changedProps)
            {
                if (_handler == null || _player == null || changedProps == null) return;
                if (targetPlayer != _player.PhotonPlayer || !changedProps.TryGetValue(_key, out object value)) return;
                _handler(value is T typed ? typed : default);
            }

            public void OnPlayerEnteredRoom(Photon.Realtime.Player newPlayer) { }

            public void OnPlayerLeftRoom(Photon.Realtime.Player otherPlayer) { }

            public void OnRoomPropertiesUpdate(Hashtable propertiesThatChanged) { }

            public void OnMasterClientSwitched(Photon.Realtime.Player newMasterClient) { }

            public void Dispose()
            {
                _handler = null;
                PhotonNetwork.RemoveCallbackTarget(this);
            }
        }
    }
}
