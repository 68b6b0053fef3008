using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// Marks a trigger volume as part of a cell module; the module is the one set here, else the
    /// nearest one above it.
    /// </summary>
    public class TriggerCellModule : MonoBehaviour, ITrigger_CellModule
    {
        [SerializeField] public CellModule myModule;

        public CellModule MyModule
        {
            get
            {
                if (myModule == null)
                    myModule = GetComponentInParent<CellModule>();
                return myModule;
            }
        }
    }
}
