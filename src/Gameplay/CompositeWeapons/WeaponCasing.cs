using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;
using SYSALIN.Ship.Hull;
namespace Gameplay.CompositeWeapons {
    /// <summary>
    /// Supplies the mount points that barrels, scope and feeder are placed on; barrel placements
    /// here are used only when the feeder brings none of its own.
    /// </summary>
    public class WeaponCasing : WeaponElement {
        /// <summary>
        /// The prefab the weapon builds this element from: the element itself.
        /// </summary>
        public WeaponCasing ElementPrefab => this;

        public List<WeaponBarrelPlacement> WeaponBarrelPlacements;
        public Transform ScopeMountPoint;
        public Transform FeederMountPoint;

    }
}
