using System.Collections.Generic;
using SYSALIN.Objects;
using UnityEngine;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Where a mission's carryables are put out: the ones still lying there.
    /// </summary>
    public class MissionSpawnPoint : MonoBehaviour
    {
        /// <summary>
        /// The carryables under the spawn point now.
        /// </summary>
        public List<CarryableObject> CarryableList => new List<CarryableObject>(GetComponentsInChildren<CarryableObject>());
    }
}
