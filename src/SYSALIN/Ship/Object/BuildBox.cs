using System;

using UnityEngine;
using UnityEngine.Events;

using Gameplay.Carryables;

using Photon.Pun;
using Photon.Pun.UtilityScripts;

using ResourceAssets;

using SYSALIN.Game.SpaceObjects;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Abilities;
using SYSALIN.Ship.Hull;
using SYSALIN.Objects;

namespace SYSALIN.Ship.Object
{
    /// <summary>
    /// The RPC methods only raise local events; views subscribe to play activation and fold
    /// animations.
    /// </summary>
    public partial class BuildBox : CarryableObject
    {
        public event Action<bool> Activated;
        public event Action FoldOutStarted;
        public event Action FoldInStarted;
        public event Action ProcessCompleted;

        [CloneStarObjectPicker]
        public CloneStarObjectRef moduleRef;
        public bool TriggerFoldInStart { get; set; }

        /// <summary>
        /// Base implementations build nothing and report BuildSize.None; subclasses provide real
        /// values.
        /// </summary>
        public virtual CellModule BuildModule(BuildSocket targetLocation)
        {
            return null;
        }

        public virtual BuildSize GetBuildSize()
        {
              return BuildSize.None;
        }

        [PunRPC]
        public void SetActivated(bool activated)
        {
            Activated?.Invoke(activated);
        }

        [PunRPC]
        public void FoldOut()
        {
            FoldOutStarted?.Invoke();
        }

        [PunRPC]
        public void FoldIn() 
        {
            FoldInStarted?.Invoke();
        }

        [PunRPC]
        public void CompleteProcess()
        {
            ProcessCompleted?.Invoke();
        }
    }
}
