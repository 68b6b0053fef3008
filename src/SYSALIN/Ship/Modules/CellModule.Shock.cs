using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    public partial class CellModule
    {
        /// <summary>
        /// The name the module is shown under in rule descriptions; empty for its object's name.
        /// </summary>
        [SerializeField] public string alias;

        public string Alias => string.IsNullOrEmpty(alias) ? name : alias;

        /// <summary>
        /// The module's exposure to its power system's heat.
        /// </summary>
        public ModuleShock Shock => new ModuleShock(this);
    }
}
