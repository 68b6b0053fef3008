/*
 * Lists groups that each pair a rarity with a powered light source and the LightSourceSetting
 * asset for it.
 */
using System;
using System.Runtime.CompilerServices;
using SYSALIN.Client.Ship.Hull;
using SYSALIN.Ship.Object;
using UnityEngine;
using VFX.Lights;

namespace VFX.Rarity
{
    public class LightSettingsByRarity : MonoBehaviour
    {
        [SerializeField]
        public LightSettingsByRarity.Group[] groups;

        /// <summary>
        /// Serializable, so each group is edited as an entry in the inspector.
        /// </summary>
        [Serializable]
        public class Group
        {
            public RarityType Rarity;

            public PoweredLightSource LightSource;

            public LightSourceSetting LightSourceSetting;

            public bool DisableObjectIfNotAMatch;
        }
    }
}
