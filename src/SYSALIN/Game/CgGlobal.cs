using System;

namespace SYSALIN.Game
{
    /// <summary>
    /// Game-wide notices: system messages (a header and its message type) sent to whoever
    /// listens.
    /// </summary>
    public static class CgGlobal
    {
        public class SystemMessageEventArgs : EventArgs
        {
            public string Header;
            public byte MessageType;
        }

        public static event Action<SystemMessageEventArgs> OnSystemMessageReceived;

        public static void RaiseSystemMessageReceived(SystemMessageEventArgs args)
        {
            OnSystemMessageReceived?.Invoke(args);
        }
    }
}
