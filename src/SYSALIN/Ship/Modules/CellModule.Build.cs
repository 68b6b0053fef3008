using SYSALIN.Client.Player.Interactions;
using SYSALIN.Client.Player.Interactions.Build;
using SYSALIN.Ship.Hull;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    public partial class CellModule
    {
        private TypeId _typeId;

        /// <summary>
        /// The index of the module's type in the build tallies.
        /// </summary>
        [SerializeField]
        public int TypeIndex;

        /// <summary>
        /// Seconds a construction of this module takes once work starts.
        /// </summary>
        [SerializeField]
        public float ConstructionDuration = 5f;

        /// <summary>
        /// Which module this is and where it stands; its module view is the module's own.
        /// </summary>
        public TypeId TypeId
        {
            get
            {
                _typeId ??= new TypeId();
                if (_typeId.cellModuleView == null)
                {
                    _typeId.cellModuleView = photonView;
                }

                return _typeId;
            }
        }

        /// <summary>
        /// The code a stream carries for the module: its view id, read back by ToGameObject.
        /// </summary>
        public string Serialize()
        {
            return photonView != null ? photonView.ViewID.ToString() : name;
        }

        /// <summary>
        /// The module in the socket when the socket takes the build mode, else null.
        /// </summary>
        public static CellModule GetModuleFromBuildMode(int requesterActorId, BuildSocket socket, BuildMode buildMode)
        {
            if (socket == null || socket.BuildMode != buildMode)
            {
                return null;
            }

            return socket.Module;
        }
    }
}
