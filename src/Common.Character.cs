using SYSALIN.Game.Player;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN
{
    /// <summary>
    /// Common's view of the characters: the local player's active character and whether another
    /// object is on its side.
    /// </summary>
    public static partial class Common
    {
        public static readonly ActiveCharacterController Controller = new ActiveCharacterController();

        /// <summary>
        /// True when the two are the same object, both are players' characters, or both belong to
        /// orbit objects that are not enemies of each other.
        /// </summary>
        public static bool IsFriendlyOrSelf(GameObject self, GameObject other)
        {
            if (self == null || other == null)
            {
                return false;
            }

            if (self == other)
            {
                return true;
            }

            if (self.GetComponentInParent<SYSALIN.Game.Player.Player>() != null && other.GetComponentInParent<SYSALIN.Game.Player.Player>() != null)
            {
                return true;
            }

            OrbitObject selfObject = self.GetComponentInParent<OrbitObject>();
            OrbitObject otherObject = other.GetComponentInParent<OrbitObject>();
            return selfObject != null && otherObject != null && !selfObject.IsObjectFromEnemyFaction(otherObject);
        }
    }

    /// <summary>
    /// The character the local player controls.
    /// </summary>
    public class ActiveCharacterController
    {
        public LocalPlayer ActiveCharacter => LocalPlayer.Instance;
    }
}
