using System;
using SYSALIN.Client.Player.Interactions;

namespace SYSALIN.Ship.Hull
{
    public partial class BuildSocket
    {
        private SocketOption[] _socketOptions = SocketOption.NONE;

        /// <summary>
        /// Raised with the socket when its offered actions are set.
        /// </summary>
        public event Action<BuildSocket> OnSocketOptionsChanged;

        /// <summary>
        /// The actions the socket offers the player now.
        /// </summary>
        public SocketOption[] SocketOptions => _socketOptions;

        public void SetSocketOptions(SocketOption[] options)
        {
            _socketOptions = options ?? SocketOption.NONE;
            OnSocketOptionsChanged?.Invoke(this);
        }
    }
}
