using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.Ship.VoidJump
{
    /// <summary>
    /// A sector of void space that jumps can lock on; every live one is listed, and each is
    /// known on all clients by its invariable id.
    /// </summary>
    public class VoidSpaceSector : MonoBehaviour
    {
        /// <summary>
        /// The id that stays the same for a sector across clients and sessions.
        /// </summary>
        [Serializable]
        public struct SectorInvariableId
        {
            public int GlobalInvId;
        }

        private static readonly List<VoidSpaceSector> All = new List<VoidSpaceSector>();

        public SectorInvariableId InvariableId;

        public static IEnumerable<VoidSpaceSector> GetAll()
        {
            return All;
        }

        public void OnEnable()
        {
            if (!All.Contains(this))
            {
                All.Add(this);
            }
        }

        public void OnDisable()
        {
            All.Remove(this);
        }
    }
}
