using System.Collections.Generic;
using SYSALIN.Ship.Modules;
using UnityEngine;

namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// The cell modules a ship holds, as they registered once they were set up.
    /// </summary>
    public class CellModuleContainer : MonoBehaviour
    {
        public List<CellModule> Cells = new List<CellModule>();

        public System.Action<CellModule> OnCellAdded;

        public void AddCell(CellModule cell)
        {
            if (cell == null || Cells.Contains(cell))
                return;

            Cells.Add(cell);
            OnCellAdded?.Invoke(cell);
        }

        public void RemoveCell(CellModule cell)
        {
            Cells.Remove(cell);
        }
    }
}
