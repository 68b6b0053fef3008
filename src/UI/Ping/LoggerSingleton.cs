using System;
using UnityEngine;

namespace UI.Ping
{
    /// <summary>
    /// The game's log of player actions: each entry names its source, the player (nickname and
    /// user id), when it happened, its kind and a body, and is written to the engine's log.
    /// </summary>
    public class LoggerSingleton
    {
        public static LoggerSingleton Instance { get; } = new LoggerSingleton();

        public void LogForUsername(string source, string username, DateTime time, LogType type, string userId, string body)
        {
            Debug.Log($"[{type}] {time:yyyy-MM-dd HH:mm:ss} {source} {username} ({userId}): {body}");
        }
    }
}
