using Photon.Pun;
using System;
using SYSALIN.Ship.Modules;

namespace SYSALIN.Ship.Abilities
{
    /// <summary>
    /// Base ability to be inherited by custom ModCarryable abilities
    /// Should be added as a component.
    /// </summary>
    [Serializable]
    public abstract class ModuleAbility : Ability
    {
        /// <summary>
        /// Backing field of Module, kept public to match the other ability classes.
        /// </summary>
        public CellModule module;

        /// <summary>
        /// The cell module that runs this ability.
        /// </summary>
        public CellModule Module
        {
            get => module;
            set => module = value;
        }
    }
}
