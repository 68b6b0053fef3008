using System;
using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// The running game mode's list of sectors. Sectors travel over the network as their index in
    /// this list, so every client turns the same index back into the same sector.
    /// </summary>
    public class GameModeController : MonoBehaviour
    {
        public static GameModeController Instance { get; set; }

        public GameSessionSector[] sectors = new GameSessionSector[0];

        public void Awake()
        {
            Instance = this;
        }

        public void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }

        /// <summary>
        /// The sector's index in <see cref="sectors"/>, or -1 when it is not there.
        /// </summary>
        public int GetSectorIndex(GameSessionSector sector)
        {
            return Array.IndexOf(sectors, sector);
        }

        public GameSessionSector GetSectorByIndex(int index)
        {
            return index >= 0 && index < sectors.Length ? sectors[index] : null;
        }

        /// <summary>
        /// Sectors hold no bounds of their own, so a position is placed in the sector the local
        /// client is in when <paramref name="fallbackToClientSector"/> is set, else in none.
        /// </summary>
        public GameSessionSector GetSectorFromPosition(Vector3 position, bool fallbackToClientSector)
        {
            return fallbackToClientSector ? GameSessionSector.ClientSector : null;
        }
    }
}
