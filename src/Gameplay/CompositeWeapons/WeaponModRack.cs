using System.Collections.Generic;
using UnityEngine;
using SYSALIN.Ship.Hull;
using Photon.Pun;
using System.Runtime.CompilerServices;

namespace Gameplay.CompositeWeapons {
    /// <summary>
    /// Class used to store modsockets on a weapon.
    /// </summary>
    public class WeaponModRack : WeaponElement, IMultiPhotonViewDependant {
        public ModSocket[] ModSockets;

        /// <summary>
        /// Returns null rather than an empty list, so callers must handle null.
        /// </summary>
        public List<PhotonView> ExtraPhotonViews => null;

        /// <summary>
        /// Only forwards to the base, so stat registration still happens.
        /// </summary>
        public override void Init(CompositeWeaponModule module) {
            base.Init(module);
        }
    }
}
