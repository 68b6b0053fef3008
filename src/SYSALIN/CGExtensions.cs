using System.Runtime.CompilerServices;
using Client.Player;
using SYSALIN.Input;
using SYSALIN.Space;
using SYSALIN.Utils;
using Opsive.UltimateCharacterController.Inventory;
using Sirenix.Serialization;

namespace SYSALIN
{
    public static class CGExtensions
    {
        #region BaseObject Interface.
        /// <summary>
        /// Is an object either missing (false) or has <see cref="CGBaseObject.IsBeingDestroyed"/> (false).
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool Valid(this IBaseObject baseObj) { return baseObj != null && !baseObj.IsBeingDestroyed; }
        
        /// <summary>
        /// Is an object either missing (false) or <see cref="OrbitObject.BodyType"/> has state Being Destroyed (false).
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool Valid(this OrbitObject baseObj) { return baseObj != null && baseObj.BodyType != OrbitObject.CosmicBodyState.BeingDestroyed; }
        #endregion
    }
}
