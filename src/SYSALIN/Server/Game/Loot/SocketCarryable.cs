using UnityEngine;

namespace SYSALIN.Server.Game.Loot
{
    /// <summary>
    /// What one socket holds, by the socket's name: the held objects, or none for an empty socket.
    /// </summary>
    public class SocketCarryable
    {
        public SocketCarryable(string socketName, Transform[] carryables)
        {
            SocketName = socketName;
            Carryables = carryables ?? new Transform[0];
        }

        public string SocketName { get; }

        public Transform[] Carryables { get; }

        public bool IsFilled => Carryables.Length > 0;
    }
}
