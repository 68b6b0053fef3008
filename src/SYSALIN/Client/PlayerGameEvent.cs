using System;

namespace SYSALIN.Client
{
    /// <summary>
    /// Events of the local player's game that HUD parts listen to; Notify raises EventNotice with
    /// what happened.
    /// </summary>
    public class PlayerGameEvent
    {
        public static readonly PlayerGameEvent PersonalLoadoutTerminalOpened = new PlayerGameEvent();

        public event Action<object> EventNotice;

        public void Notify(object info)
        {
            EventNotice?.Invoke(info);
        }
    }
}
