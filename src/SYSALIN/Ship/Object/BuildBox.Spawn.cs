using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Modules;
using UnityEngine;

namespace SYSALIN.Ship.Object
{
    /// <summary>
    /// Placing the module a build box holds onto a build socket.
    /// </summary>
    public partial class BuildBox
    {
        /// <summary>
        /// Creates <paramref name="prefab"/> on <paramref name="socket"/> for the player
        /// <paramref name="playerId"/> and makes it the socket's module; answers the new
        /// module's controller, which the prefab carries, or null when it has none.
        /// </summary>
        public ModuleController AddModuleFromPrefab(int playerId, ModuleLibrary library, CellModule prefab, BuildSocket socket)
        {
            var socketTransform = socket.transform;
            var instance = Instantiate(prefab.gameObject, socketTransform.position, socketTransform.rotation, socketTransform);
            var controller = instance.GetComponent<ModuleController>();
            if (controller != null)
            {
                controller.OwnerPlayerId = playerId;
                controller.Library = library;
                socket.SetModule(controller);
            }
            return controller;
        }
    }
}
