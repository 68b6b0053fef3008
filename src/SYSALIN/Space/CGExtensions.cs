/*
 * Adds a Valid check to IDamageable that is true whenever the reference is not null.
 */
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Space;
using SYSALIN.Ship.Hull;
using Gameplay.Damage;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace SYSALIN.Space
{
    public static class CGExtensions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Valid(this IDamageable dam)
        {
            // Because dam is typed as the interface, this is a plain reference comparison, not
            // UnityEngine.Object's overloaded null test.
            return dam != null;
        }
    }
}
