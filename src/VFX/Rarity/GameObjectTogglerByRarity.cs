/*
 * When enabled, activates the objects of every group whose rarity matches the ShipController on
 * the same GameObject. All matching groups apply, and this component never deactivates objects, so
 * earlier activations stay on.
 */
using System;
using SYSALIN.Ship.Object;
using SYSALIN.Profile;
using UnityEngine;

namespace VFX.Rarity
{
    public class GameObjectTogglerByRarity : MonoBehaviour
    {
        [Serializable]
        public class Group
        {
            public SYSALIN.Ship.Object.RarityType Rarity;
            public GameObject[] GameObjects;
        }

        [SerializeField]
        public Group[] groups;

        public void OnEnable()
        {
            var shipController = gameObject.GetComponent<ShipController>();
            
            foreach (var group in groups)
                if (shipController.Rarity == group.Rarity)
                    foreach (var toggleObj in group.GameObjects)
                        toggleObj.SetActive(true);
        }
    }
}
