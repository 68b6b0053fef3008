using System;
using SYSALIN.Ship.Modules;
using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// What the whole ship shares: its module library, and the common module that keeps the
    /// ship's node fuel and the fabricator's alloy.
    /// </summary>
    public partial class PlayerControlledShip
    {
        [SerializeField] public ModuleLibrary myModuleLibrary;

        /// <summary>
        /// The library the ship builds its modules from.
        /// </summary>
        public ModuleLibrary MyModuleLibrary => myModuleLibrary;

        /// <summary>
        /// The ship's docking module and the state it is in.
        /// </summary>
        public readonly DockingModuleMachine DockingModuleStateMachine = new DockingModuleMachine();

        /// <summary>
        /// The resources every module of the ship draws on.
        /// </summary>
        [SerializeField] public ShipCommonModule CommonModule = new ShipCommonModule();

        /// <summary>
        /// Keeps the docking module's state; it starts idle, undocked.
        /// </summary>
        public class DockingModuleMachine
        {
            public DockingModuleState DockingModuleState = DockingModuleState.IdleUndocking;
        }

        /// <summary>
        /// The ship's shared resources: the fuel its nodes burn and the fabricator's alloy.
        /// </summary>
        [Serializable]
        public class ShipCommonModule
        {
            public CommonResource NodeResource = new CommonResource();
            public CommonResource FabricatorAlloyResource = new CommonResource();
        }

        /// <summary>
        /// One shared resource: how much there is, and how much there is forecast to be in three
        /// steps' time.
        /// </summary>
        [Serializable]
        public class CommonResource
        {
            public EventVariable<float> Amount = new EventVariable<float>();
            public EventVariable<float> FlatlineForecast3 = new EventVariable<float>();

            /// <summary>
            /// True once nothing is left.
            /// </summary>
            public bool IsExhausted => Amount.Value <= 0f;
        }
    }
}
