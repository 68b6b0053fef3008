using System;
using Photon.Pun;
using SYSALIN.Ship.Modules;

namespace SYSALIN.Client.Player.Interactions.Build
{
    /// <summary>
    /// Which module a build box or a module stands for and where it goes: the hull's owner kind,
    /// module and hull ids, the socket's build mode, the module's network view, the module it is
    /// connected to, and the socket manager's view with the query that finds the socket in it.
    /// </summary>
    [Serializable]
    public class TypeId
    {
        public PlayerType playerType;
        public string moduleId;
        public string hullId;
        public BuildMode buildMode;
        public PhotonView cellModuleView;
        public CellModule connectedCellModule;
        public int buildSocketViewID;
        public BuildSocketQuery buildSocketQuery;

        /// <summary>
        /// The sell price as the last price update left it.
        /// </summary>
        public bool recoupsConstructionCost;
        public float recoupRatio;
    }

    /// <summary>
    /// Finds a socket in a <see cref="BuildSocketManager"/> by its build mode.
    /// </summary>
    [Serializable]
    public class BuildSocketQuery
    {
        public BuildMode BuildMode;

        public BuildSocketQuery()
        {
        }

        public BuildSocketQuery(BuildMode buildMode)
        {
            BuildMode = buildMode;
        }
    }

    /// <summary>
    /// A type id that may be unset: a build box carries one once it is told which module it holds.
    /// </summary>
    [Serializable]
    public class TypeIdValue
    {
        public TypeId value;

        public event Action<TypeId> OnChanged;

        public bool HasValue => value != null;

        public bool TryGet(out TypeId typeId)
        {
            typeId = value;
            return typeId != null;
        }

        public void SetValue(PlayerType playerType, BuildMode buildMode, string moduleId, string hullId,
            int cellModuleViewID, CellModule connectedCellModule, int buildSocketViewID, BuildSocketQuery buildSocketQuery)
        {
            value = new TypeId
            {
                playerType = playerType,
                buildMode = buildMode,
                moduleId = moduleId,
                hullId = hullId,
                cellModuleView = PhotonView.Find(cellModuleViewID),
                connectedCellModule = connectedCellModule,
                buildSocketViewID = buildSocketViewID,
                buildSocketQuery = buildSocketQuery,
            };
            OnChanged?.Invoke(value);
        }

        /// <summary>
        /// Sets what selling the box gives back: the construction cost times the ratio when it
        /// recoups the cost, nothing otherwise. The ids name the module the price is for; a box
        /// holding another module keeps its price.
        /// </summary>
        public void UpdatePriceFlag(PlayerType playerType, string moduleId, string hullId, BuildMode buildMode,
            bool recoupsConstructionCost, float recoupRatio)
        {
            if (value == null || value.playerType != playerType || value.moduleId != moduleId
                || value.hullId != hullId || value.buildMode != buildMode)
            {
                return;
            }

            value.recoupsConstructionCost = recoupsConstructionCost;
            value.recoupRatio = recoupsConstructionCost ? recoupRatio : 0f;
            OnChanged?.Invoke(value);
        }
    }
}
