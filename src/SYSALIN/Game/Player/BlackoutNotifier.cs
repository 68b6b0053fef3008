using System;
using UnityEngine;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// Tells a player that it blacks out (its ship was lost in a void jump), and where.
    /// </summary>
    public class BlackoutNotifier
    {
        public event Action<Vector3> BlackedOut;

        public int BlackoutCount;
        public Vector3 LastBlackoutPosition;

        public void NotifyBlackout(Vector3 position)
        {
            BlackoutCount++;
            LastBlackoutPosition = position;
            BlackedOut?.Invoke(position);
        }
    }
}
