using System.Linq;
using UnityEngine;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The local lifeform's standing in a fight: its state, whether it is at peace, and whether
    /// (and when) target lock was pressed; finds the nearest hostile platforms.
    /// </summary>
    public class BaseLifeform
    {
        public static BaseLifeform _instance;

        public static BaseLifeform I => _instance ??= new BaseLifeform();

        public LifeformStatus CurrentState = new LifeformStatus();
        public bool InPeace;
        public bool PressedOnTargetLock;

        /// <summary>
        /// The time target lock was pressed; 0 while it was not.
        /// </summary>
        public float PressedOnTargetLockAt;

        /// <summary>
        /// Up to count platforms of the other side (not of the given friendliness), nearest to the
        /// local player first; none while at peace.
        /// </summary>
        public GamePlatform[] ClosestFoesIfFree(int count, bool isFriendly)
        {
            if (InPeace || count <= 0)
            {
                return new GamePlatform[0];
            }
            Vector3 origin = LocalPlayer.Instance != null ? LocalPlayer.Instance.transform.position : Vector3.zero;
            return UnityEngine.Object.FindObjectsOfType<GamePlatform>()
                .Where(p => p.IsFriendly != isFriendly)
                .OrderBy(p => (p.transform.position - origin).sqrMagnitude)
                .Take(count)
                .ToArray();
        }

        public void PressTargetLock()
        {
            PressedOnTargetLock = true;
            PressedOnTargetLockAt = Time.time;
        }
    }
}
