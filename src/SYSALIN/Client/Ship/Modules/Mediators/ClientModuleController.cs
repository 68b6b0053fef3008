using System.Collections.Generic;
using SYSALIN.Ship.Modules;
using UnityEngine;

namespace SYSALIN.Client.Ship.Modules.Mediators
{
    /// <summary>
    /// The client's registry of ship modules, so a module's scene parts (its mediator) can find it
    /// by the instance id of the object they sit on.
    /// </summary>
    public class ClientModuleController
    {
        /// <summary>
        /// Modules by the instance id of their scene object.
        /// </summary>
        public class ModuleDevices
        {
            public readonly Dictionary<int, CellModule> ModulesByInstanceId = new Dictionary<int, CellModule>();

            public void Register(GameObject owner, CellModule module)
            {
                if (owner != null && module != null)
                {
                    ModulesByInstanceId[owner.GetInstanceID()] = module;
                }
            }

            public void Unregister(GameObject owner)
            {
                if (owner != null)
                {
                    ModulesByInstanceId.Remove(owner.GetInstanceID());
                }
            }

            public bool TryGetModule(int instanceId, out CellModule module)
            {
                return ModulesByInstanceId.TryGetValue(instanceId, out module) && module != null;
            }
        }

        public static ClientModuleController Instance { get; } = new ClientModuleController();

        public readonly ModuleDevices Devices = new ModuleDevices();
    }
}
