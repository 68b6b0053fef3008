using System;

namespace PlatformAbstractionLayer
{
    /// <summary>
    /// A platform lobby's id, kept as the platform's string; empty means no lobby.
    /// </summary>
    [Serializable]
    public struct LobbyID : IEquatable<LobbyID>
    {
        public string id;

        public LobbyID(string id)
        {
            this.id = id;
        }

        public bool IsValid() => !string.IsNullOrEmpty(id);

        public bool Equals(LobbyID other) => string.Equals(id ?? "", other.id ?? "", StringComparison.Ordinal);

        public override bool Equals(object obj) => obj is LobbyID other && Equals(other);

        public override int GetHashCode() => (id ?? "").GetHashCode();

        public static bool operator ==(LobbyID a, LobbyID b) => a.Equals(b);

        public static bool operator !=(LobbyID a, LobbyID b) => !a.Equals(b);

        public override string ToString() => id ?? string.Empty;
    }

    /// <summary>
    /// Whether the platform session was started to play online or offline.
    /// </summary>
    public enum SessionType
    {
        Offline,
        Online
    }

    /// <summary>
    /// How far the platform session's connection has got.
    /// </summary>
    public enum ConnectionState
    {
        Disconnected,
        Connected
    }

    /// <summary>
    /// What the platform session is started with: whether this is a fresh start, the user's name,
    /// and whether it always plays online.
    /// </summary>
    public class InitInfo
    {
        public readonly bool FreshStart;
        public readonly string UserName;
        public readonly bool UlwaysOnline;

        public InitInfo(bool freshStart, string userName, bool UlwaysOnline = false)
        {
            FreshStart = freshStart;
            UserName = userName;
            this.UlwaysOnline = UlwaysOnline;
        }
    }
}
