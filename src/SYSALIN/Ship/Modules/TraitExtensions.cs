using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The traits of a ship or module: components on its object, added the first time one is asked
    /// for.
    /// </summary>
    public static class TraitExtensions
    {
        public static T Trait<T>(this Component owner) where T : Component
        {
            T trait = owner.GetComponent<T>();
            return trait != null ? trait : owner.gameObject.AddComponent<T>();
        }
    }
}
