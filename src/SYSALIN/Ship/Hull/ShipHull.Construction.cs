using System.Collections.Generic;
using SYSALIN.Ship.Modules;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// The hull as building reads it: its grid and the cells placed on it, the scenario it is
    /// built in, its size counts and its reach, and the ship it belongs to.
    /// </summary>
    public partial class ShipHull
    {
        private HullGrid _grid;

        /// <summary>
        /// The hull's grid: the one under it, else one made on it.
        /// </summary>
        public HullGrid grid
        {
            get
            {
                if (_grid == null)
                {
                    _grid = GetComponentInChildren<HullGrid>();
                    if (_grid == null)
                        _grid = gameObject.AddComponent<HullGrid>();
                }
                return _grid;
            }
        }

        public readonly BoundScenarioData BoundScenario = new BoundScenarioData();

        /// <summary>
        /// The cells placed on the hull, by grid position.
        /// </summary>
        public readonly Dictionary<Vector3Int, ModuleCellBase> cellDictionary = new Dictionary<Vector3Int, ModuleCellBase>();

        public int CachedInteriorCellCount;
        public int CachedClusterCount;

        /// <summary>
        /// How far from the hull's centre building reaches.
        /// </summary>
        public float DiscRadius = 100f;

        /// <summary>
        /// The ship the hull belongs to; null for a hull of no ship.
        /// </summary>
        public SpaceCraft ShipComponent => GetComponentInParent<SpaceCraft>();
    }
}
