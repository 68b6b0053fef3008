using System.Linq;
using SYSALIN.Client.Utils;
using SYSALIN.Space;

namespace SYSALIN.Game
{
    /// <summary>
    /// Finds the game's objects in the scene by reference.
    /// </summary>
    public static class GameProgram
    {
        /// <summary>
        /// The first live orbit object the reference matches; false when none does.
        /// </summary>
        public static bool TryFind(CsObjectReference reference, out OrbitObject found)
        {
            found = reference == null ? null : UnityEngine.Object.FindObjectsOfType<OrbitObject>()
                .FirstOrDefault(o => !o.IsDestroyed && reference.IsInstanceOf((ResourceAssets.ISelfReferencingResourceAsset)o));
            return found != null;
        }
    }
}
