using System;

namespace SYSALIN.Game
{
    /// <summary>
    /// Game-wide messages by name: a broadcast reaches every listener of OnBroadcast.
    /// </summary>
    public static class Messenger
    {
        public static event Action<string> OnBroadcast;

        public static void Broadcast(string eventName)
        {
            OnBroadcast?.Invoke(eventName);
        }
    }
}
