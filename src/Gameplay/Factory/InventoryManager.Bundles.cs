using System.Collections.Generic;

namespace Gameplay.Factory
{
    /// <summary>
    /// The bundles of ingredient slots made for prints, each under its own id.
    /// </summary>
    public partial class InventoryManager
    {
        private int _lastBundleId;

        public readonly Dictionary<int, CarryableBundle> bundles = new Dictionary<int, CarryableBundle>();

        /// <summary>
        /// A new bundle under the next id, gathering the ingredient slots that the identity names:
        /// every one for All.
        /// </summary>
        public CarryableBundle CreateBundleWithUniqueId(BundleIdentity identity)
        {
            var bundle = new CarryableBundle(++_lastBundleId, identity);
            foreach (var slot in UnityEngine.Object.FindObjectsOfType<BundleIngredientSlot>())
            {
                bundle.carryablesSockets.Add(slot);
            }

            bundles[bundle.UniqueId] = bundle;
            return bundle;
        }
    }
}
