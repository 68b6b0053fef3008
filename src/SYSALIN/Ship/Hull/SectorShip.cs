using System.Collections.Generic;
using System.Linq;
using ResourceAssets;
using SYSALIN.Client.Ship;
using SYSALIN.Ship.Modules;
using UnityEngine;

namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// The player's ship as a grid of cells: modules are built into cells by row and column,
    /// starting from the casino cell, and its airlocks.
    /// </summary>
    public class SectorShip : MonoBehaviour
    {
        public GridCell CasinoCell = new GridCell();
        public List<Airlock> AirLocks = new List<Airlock>();

        public List<CellModule> Modules => GetComponentsInChildren<CellModule>(true).ToList();

        /// <summary>
        /// The cell at (row, column) of the grid; the module bound there, if any.
        /// </summary>
        public GridCell FindCell(Vector2 point)
        {
            var module = Modules.FirstOrDefault(m => m.BoundSectorCell.row == (int)point.x && m.BoundSectorCell.column == (int)point.y);
            return new GridCell { Module = module, Point = new GridPoint { row = (int)point.x, column = (int)point.y } };
        }

        public void RemoveModule(CellModule module)
        {
            if (module != null)
            {
                module.BoundSectorCell.Owner = null;
                Destroy(module.gameObject);
            }
        }

        /// <summary>
        /// Binds the module to the cell at (row, column) of this ship.
        /// </summary>
        public void BuildCellModule(CellModule module, Vector2 point)
        {
            if (module == null)
            {
                return;
            }
            module.transform.SetParent(transform, false);
            module.BoundSectorCell.Owner = this;
            module.BoundSectorCell.row = (int)point.x;
            module.BoundSectorCell.column = (int)point.y;
        }

        /// <summary>
        /// Builds the composite weapon of this data at (row, column).
        /// </summary>
        public void BuildCellModule(CompositeWeaponDataRef data, Vector2 point)
        {
            if (data == null)
            {
                return;
            }
            var module = new GameObject("CompositeWeapon").AddComponent<Gameplay.CompositeWeapons.CompositeWeaponModule>();
            BuildCellModule(module, point);
        }
    }

    public class GridCell
    {
        public GridPoint Point = new GridPoint();
        public CellModule Module;
    }

    public class GridPoint
    {
        public int row;
        public int column;
    }

    /// <summary>
    /// Where a module sits on a ship's grid.
    /// </summary>
    public class SectorCellBinding
    {
        public SectorShip Owner;
        public int row;
        public int column;
    }
}
