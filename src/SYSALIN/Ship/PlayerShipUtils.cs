/*
 * Static helpers about the player's ship: a PlayerShip getter and three hostility checks. Each
 * check returns false whatever it is passed.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Client.Utils;
using SYSALIN.Space;
using SYSALIN.Space.SpaceObjects;

namespace SYSALIN.Ship
{
    public static class PlayerShipUtils
    {
        public static PlayerControlledShip PlayerShip {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsAnyShipHostile()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsAnyShipOfNameHostile(string shipName)
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsAnyHostileShipOfType(CsObjectReference reference)
        {
            return false;
        }
    }
}
