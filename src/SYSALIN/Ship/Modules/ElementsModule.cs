using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// Stores raw elements for a console: amounts are taken out in bundles and can be put back.
    /// </summary>
    public class ElementsModule : MonoBehaviour
    {
        private readonly Dictionary<ElementType, int> _stock = new Dictionary<ElementType, int>();

        public int GetAmount(ElementType type)
        {
            return _stock.TryGetValue(type, out var amount) ? amount : 0;
        }

        /// <summary>
        /// Takes up to <paramref name="amount"/> of <paramref name="type"/>; the bundle holds what
        /// there was.
        /// </summary>
        public ElementBundle Take(ElementType type, int amount)
        {
            var taken = Mathf.Clamp(amount, 0, GetAmount(type));
            _stock[type] = GetAmount(type) - taken;
            return new ElementBundle(type, taken);
        }

        /// <summary>
        /// Puts a taken bundle back.
        /// </summary>
        public void Release(ElementBundle bundle)
        {
            if (bundle == null || bundle.Amount <= 0) return;
            _stock[bundle.Type] = GetAmount(bundle.Type) + bundle.Amount;
        }

        /// <summary>
        /// Lets go of everything stored of <paramref name="type"/>; false when there was none.
        /// </summary>
        public bool TryRelease(ElementType type, out ElementBundle released)
        {
            released = Take(type, GetAmount(type));
            return released.Amount > 0;
        }
    }
}
