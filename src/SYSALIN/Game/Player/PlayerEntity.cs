using System;
using System.Collections.Generic;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// A player as the network knows it: its Photon actor number and the systems attached to it,
    /// one of each type, made on first request.
    /// </summary>
    public partial class PlayerEntity
    {
        public readonly Player Owner;
        public readonly Dictionary<Type, object> systems = new Dictionary<Type, object>();

        public PlayerEntity(Player owner)
        {
            Owner = owner;
        }

        /// <summary>
        /// The owning Photon player's actor number, -1 while the player has none.
        /// </summary>
        public int ActorId => Owner.PhotonPlayer != null ? Owner.PhotonPlayer.ActorNumber : -1;

        public T GetOrAdd<T>() where T : new()
        {
            if (!systems.TryGetValue(typeof(T), out var system))
            {
                system = new T();
                systems[typeof(T)] = system;
            }
            return (T)system;
        }
    }
}
