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
        /// Forwards to the base, so stat registration still happens, and fits the rack's sockets
        /// to the weapon, so the mods put in them reach it.
        /// </summary>
        public override void Init(CompositeWeaponModule module) {
            base.Init(module);
            foreach (var socket in ModSockets)
                socket._module = module;
        }
    }
}
