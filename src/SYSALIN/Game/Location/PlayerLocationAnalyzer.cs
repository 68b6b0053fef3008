using System;
using UnityEngine;

namespace SYSALIN.Game.Location
{
    /// <summary>
    /// Tracks where the local player is; missions move the player into and out of the station
    /// fabricator mode on a fabricator's screen.
    /// </summary>
    public partial class PlayerLocationAnalyzer
    {
        public static PlayerLocationAnalyzer _instance;

        public static PlayerLocationAnalyzer Instance => _instance ??= new PlayerLocationAnalyzer();

        /// <summary>
        /// True between EnterStationFabricatorMode and ExitStationFabricatorMode.
        /// </summary>
        public bool IsInStationFabricatorMode { get; set; }

        /// <summary>
        /// The screen the fabricator mode was entered on; null outside the mode.
        /// </summary>
        public Transform StationFabricatorScreen { get; set; }

        /// <summary>
        /// Raised with the new mode state each time the fabricator mode is entered or left.
        /// </summary>
        public event Action<bool> StationFabricatorModeChanged;

        public void EnterStationFabricatorMode(Transform fabricatorScreen)
        {
            StationFabricatorScreen = fabricatorScreen;
            if (!IsInStationFabricatorMode)
            {
                IsInStationFabricatorMode = true;
                StationFabricatorModeChanged?.Invoke(true);
            }
        }

        public void ExitStationFabricatorMode()
        {
            StationFabricatorScreen = null;
            if (IsInStationFabricatorMode)
            {
                IsInStationFabricatorMode = false;
                StationFabricatorModeChanged?.Invoke(false);
            }
        }
    }
}
