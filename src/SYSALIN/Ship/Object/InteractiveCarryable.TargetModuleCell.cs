using UnityEngine;

namespace SYSALIN.Ship.Object
{
    public abstract partial class InteractiveCarryable
    {
        /// <summary>
        /// The module cell this carryable is aimed at, or null while it has no target; its effects
        /// read the cell's position and the device linked to it.
        /// </summary>
        public ModuleCell targetModuleCell;
    }

    /// <summary>
    /// A cell of a ship module that a carryable can target: its position in the module's cell grid and
    /// the device object standing in it (null while the cell is empty).
    /// </summary>
    [System.Serializable]
    public class ModuleCell
    {
        public Vector3Int CellPosition;
        public GameObject LinkedDevice;

        public ModuleCell(Vector3Int cellPosition, GameObject linkedDevice = null)
        {
            CellPosition = cellPosition;
            LinkedDevice = linkedDevice;
        }
    }
}
