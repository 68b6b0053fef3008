/*
 * A weapon element that adds nothing to WeaponElement's stat registration and mounting.
 */
using UnityEngine;
using Photon.Pun;
using SYSALIN.Ship.Hull;
namespace Gameplay.CompositeWeapons {
    public class WeaponCore : WeaponElement {}
}
