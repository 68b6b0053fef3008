using System;
using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Client.Quests.SectorTwists
{
    /// <summary>
    /// Keeps the sector's twists and raises the global restart that moves every twist on to its
    /// next interval.
    /// </summary>
    public partial class SectorTwistManager : MonoBehaviour
    {
        public static SectorTwistManager Instance { get; private set; }

        /// <summary>
        /// Raised for every twist at the start of a new twist interval.
        /// </summary>
        public static event Action OnGlobalSectorTwistRestart;

        public readonly List<SectorTwist> SectorTwists = new List<SectorTwist>();

        public void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
        }

        public void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }

        public void AddSectorTwist(SectorTwist twist)
        {
            if (twist != null && !SectorTwists.Contains(twist))
            {
                SectorTwists.Add(twist);
                twist.enteredTime = networkManager.ServerTime.Tick;
                twistsOnEnable.Invoke(twist);
            }
        }

        public void RemoveSectorTwist(SectorTwist twist)
        {
            if (SectorTwists.Remove(twist))
            {
                twistOnDisabled.Invoke(twist);
            }
        }

        /// <summary>
        /// Starts the next interval of every twist.
        /// </summary>
        public static void RestartAll()
        {
            OnGlobalSectorTwistRestart?.Invoke();
        }
    }
}
