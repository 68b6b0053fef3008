using Gameplay.SpacePlatforms;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    public partial class CellModule
    {
        /// <summary>
        /// The module's cell on its platform's grid: row and column.
        /// </summary>
        [SerializeField] public int shipPointRow;
        [SerializeField] public int shipPointCol;

        /// <summary>
        /// The space platform the module stands on.
        /// </summary>
        public SpacePlatform OccupiedSpacePlatform => GetComponentInParent<SpacePlatform>();
    }
}
