/*
 * Declares a WeaponCasing subtype that adds no members of its own.
 */
using SYSALIN.Ship.Modules;
using UnityEngine;
using UnityEngine.UIElements;
using UnityEngine.VFX;

namespace Gameplay.CompositeWeapons
{
    public class SimpleWeaponCasing : WeaponCasing
    {}
}
