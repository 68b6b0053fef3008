using System;

namespace UI
{
    /// <summary>
    /// A request to get into a game, naming the room to join.
    /// </summary>
    public abstract class NetEventArgs
    {
        /// <summary>
        /// The room to join.
        /// </summary>
        public abstract string RoomName { get; }

        /// <summary>
        /// The room's password; empty for none.
        /// </summary>
        public string Password { get; }

        protected NetEventArgs(string password)
        {
            Password = password ?? string.Empty;
        }
    }

    /// <summary>
    /// Joining by a code the player typed.
    /// </summary>
    public class NetEventArgs_GameCode : NetEventArgs
    {
        public string GameCode { get; }

        public NetEventArgs_GameCode(string gameCode, string password) : base(password)
        {
            GameCode = gameCode ?? string.Empty;
        }

        public override string RoomName => GameCode;
    }

    /// <summary>
    /// Joining a room picked from the matchmaking list, by its server name.
    /// </summary>
    public class NetEventArgs_MMCode : NetEventArgs
    {
        public string ServerName { get; }

        public NetEventArgs_MMCode(string serverName, string password) : base(password)
        {
            ServerName = serverName ?? string.Empty;
        }

        public override string RoomName => ServerName;
    }

    public static partial class NetworkController
    {
        /// <summary>
        /// Asked to get into a game: by default joins the named room; more handlers may be added.
        /// </summary>
        public static Action<NetEventArgs> OnLoginRequest = args => MatchMaker.JoinRoom(args?.RoomName);
    }
}
