using System.Collections.Generic;

namespace SYSALIN.Ship.Modules
{
    public partial class Cell
    {
        /// <summary>
        /// What a cell holds.
        /// </summary>
        public class CellContents
        {
            private readonly Cell _cell;

            public CellContents(Cell cell)
            {
                _cell = cell;
            }

            /// <summary>
            /// The modules placed in the cell.
            /// </summary>
            public List<CellModule> GetModules() => new List<CellModule>(_cell.GetComponentsInChildren<CellModule>());
        }

        private CellContents _cellData;

        public CellContents CellData => _cellData ??= new CellContents(this);
    }
}
