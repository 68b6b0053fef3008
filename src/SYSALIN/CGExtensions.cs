using System.Runtime.CompilerServices;
using Client.Player;
using SYSALIN.Input;
using SYSALIN.Space;
using SYSALIN.Utils;
using Opsive.UltimateCharacterController.Inventory;
using Sirenix.Serialization;

namespace SYSALIN
{
    public static partial class CGExtensions
    {
        #region BaseObject Interface.
        /// <summary>
        /// Is an object either missing (false) or has <see cref="CGBaseObject.IsBeingDestroyed"/> (false).
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool Valid(this IBaseObject baseObj) { return baseObj != null && !baseObj.IsDestroyed; }
        
        /// <summary>
        /// Is an object either missing (false) or <see cref="OrbitObject.BodyType"/> has state Being Destroyed (false).
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool Valid(this OrbitObject baseObj) { return baseObj != null && baseObj.BodyType != OrbitObject.CosmicBodyState.BeingDestroyed; }
        #endregion

        /// <summary>
        /// Formats a number the same way on every machine, e.g. 12.5f with "F1" gives "12.5".
        /// </summary>
        public static string ToStringInvariantCulture(this float value, string format)
        {
            return value.ToString(format, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
