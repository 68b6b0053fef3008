using System.Collections.Generic;
using ResourceAssets;
using UnityEngine;

namespace Gameplay.CompositeWeapons
{
    [System.Serializable]
    public class WeaponBarrelPresentations
    {
        public List<WeaponBarrelDescription> WeaponBarrelDescriptions;

        /// <summary>
        /// Barrels of older weapons, listed by presentation one per barrel slot.
        /// </summary>
        public List<TypedAssetRef<WeaponBarrelPresentation>> LegacyElementReferences = new List<TypedAssetRef<WeaponBarrelPresentation>>();

        /// <summary>
        /// Where the feeder places its barrels; empty when the casing places them.
        /// </summary>
        public List<WeaponBarrelPlacement> WeaponBarrelPlacements = new List<WeaponBarrelPlacement>();

        public bool IsLegacyReference => LegacyElementReferences != null && LegacyElementReferences.Count > 0;

        /// <summary>
        /// The barrel of every description, in order.
        /// </summary>
        public List<WeaponBarrelRef> RuntimeElementReferences
        {
            get
            {
                var refs = new List<WeaponBarrelRef>();
                if (WeaponBarrelDescriptions != null)
                    foreach (var description in WeaponBarrelDescriptions)
                        refs.Add(description.BarrelElement);
                return refs;
            }
        }

        public bool HasRef => IsLegacyReference || RuntimeElementReferences.Exists(r => r != null && r.IsValidRef);

        /// <summary>
        /// Returns the first entry of the given type, or default when none matches.
        /// </summary>
        public WeaponBarrelRef GetBarrel(WeaponBarrelPresentationType type = WeaponBarrelPresentationType.Default)
        {
            for (int i = 0; i < WeaponBarrelDescriptions.Count; i++)
                if (WeaponBarrelDescriptions[i].Type == type)
                    return WeaponBarrelDescriptions[i].BarrelElement;

            return default;
        }
    }
}
