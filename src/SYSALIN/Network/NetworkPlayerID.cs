using System;

namespace SYSALIN.Network
{
    /// <summary>
    /// Who acts in a networked request: a player by its actor number, or the server (the master
    /// client acting for the session rather than as a player).
    /// </summary>
    [Serializable]
    public readonly struct NetworkPlayerID : IEquatable<NetworkPlayerID>
    {
        /// <summary>
        /// The server's id; no player has actor number 0.
        /// </summary>
        public static readonly NetworkPlayerID Server = new NetworkPlayerID(0);

        public readonly int Value;

        public NetworkPlayerID(int value)
        {
            Value = value;
        }

        public bool IsServer => Value == Server.Value;

        public static explicit operator NetworkPlayerID(int actorNumber)
        {
            return new NetworkPlayerID(actorNumber);
        }

        public static explicit operator int(NetworkPlayerID id)
        {
            return id.Value;
        }

        public bool Equals(NetworkPlayerID other)
        {
            return Value == other.Value;
        }

        public override bool Equals(object obj)
        {
            return obj is NetworkPlayerID other && Equals(other);
        }

        public override int GetHashCode()
        {
            return Value;
        }

        public static bool operator ==(NetworkPlayerID a, NetworkPlayerID b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(NetworkPlayerID a, NetworkPlayerID b)
        {
            return !a.Equals(b);
        }

        public override string ToString()
        {
            return IsServer ? "Server" : Value.ToString();
        }
    }
}
