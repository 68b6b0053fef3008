/*
 * Exposes the module installed in a build socket to selection raycasts. Start moves this object to
 * the Selectable layer and subscribes ModuleSet, which disables the radar of each module set into
 * the socket. TryGetModule returns the installed module unless its prefab key is RadarCell.
 */
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Modules;
using UnityEngine;
using Ray = UnityEngine.Ray;

namespace SYSALIN.Ship.Object
{
    public class ModuleUpgraderRaycastReceiver : MonoBehaviour
    {
        [SerializeField] public BuildSocket buildSocket;
        [SerializeField] public Collider raycastReceiverCollider;

        public void Start()
        {
            buildSocket.OnModuleSet += ModuleSet;
            gameObject.layer = LayerMask.NameToLayer("Selectable");
        }

        public void OnDestroy()
        {
            buildSocket.OnModuleSet -= ModuleSet;
        }

        public void ModuleSet(CellModule module)
        {
            var radar = module.GetComponentInChildren<RadarModule>();
            // The installed module is expected to carry a RadarModule child.
            radar.enabled = false;
        }

        public CellModule TryGetModule()
        {
            var c = buildSocket.InstalledModule;
            if (c && c.CID.prefabKey != "RadarCell")
            {
                return buildSocket.InstalledModule;
            }

            return null;
        }
    }
}
