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
        /// Returns the first entry of the given type, or default when none matches.
        /// </summary>
        public WeaponBarrelRef GetBarrel(WeaponBarrelPresentationType type = WeaponBarrelPresentationType.Default)
        {
            for (int i = 0; i < WeaponBarrelDescriptions.Count; i++)
                if (WeaponBarrelDescriptions[i].Type == type)
                    return WeaponBarrelDescriptions[i].Presentation;

            return default;
        }
    }
}
