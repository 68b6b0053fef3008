using Photon.Pun;
using ResourceAssets;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Modules;
using UnityEngine;

namespace SYSALIN.Ship.Object
{
    public partial class BuildBox
    {
        /// <summary>
        /// Makes a build box for the module where it stands (from the prefab, or a bare one without
        /// it), remembers the module's asset in it and puts it into the socket when one is given.
        /// </summary>
        public static BuildBox Create(CellModule module, BuildBox prefab, BuildSocket buildSocket)
        {
            Transform at = buildSocket != null ? buildSocket.transform : module.transform;
            BuildBox box = prefab != null
                ? Instantiate(prefab, at.position, at.rotation)
                : CreateBare(module);
            box.transform.SetPositionAndRotation(at.position, at.rotation);
            box.moduleRef = new CloneStarObjectRef { GUID = module.assetGuid };
            if (buildSocket != null)
            {
                buildSocket.SetPayload(box);
            }

            return box;
        }

        /// <summary>
        /// A bare build box: its own networked object, as every clone-star object needs a view.
        /// </summary>
        private static BuildBox CreateBare(CellModule module)
        {
            var boxObject = new GameObject($"BuildBox {module.name}");
            boxObject.AddComponent<PhotonView>();
            return boxObject.AddComponent<BuildBox>();
        }
    }
}
