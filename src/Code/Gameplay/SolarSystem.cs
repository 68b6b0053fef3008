/*
 * Solar system asset inside a star cluster. It holds the light-year position, sun, colour grading,
 * celestial and background objects, sectors including staging, exit and interdiction, tags and the
 * astral-table preview. OnValidate removes null sector entries. An explicit int conversion turns a
 * system into a single-bit flag taken from its index in the parent cluster's list, so flags from
 * different systems can be OR'd into one mask.
 */
using System.Collections.Generic;
using SYSALIN.Space;
using Client.Player;
using Code.Client.Game;
using Code.Utilities;
using Code.Utilities.Attributes;
using DG.DemiLib;
using Gameplay.Atmosphere;
using ResourceAssets;
using UnityEngine;
using UnityEngine.Scripting.APIUpdating;
using UnityEngine.Serialization;

namespace Code.Gameplay
{
    [CreateAssetMenu(menuName = "CG/Galaxy/SolarSystem", order = 2)]
    public partial class SolarSystem : UniverseLocation
    {
        [System.Serializable]
        public class BackgroundObjectPrefab
        {
            public GameObject prefab;
            /// <summary>
            /// Limits the inspector value to 0–360 degrees; the same holds for pitch and roll
            /// below.
            /// </summary>
            [Range(0,360)]
            public float rotationYaw;
            [Range(0,360)]
            public float rotationPitch;
            [Range(0,360)]
            public float rotationRoll;
            public float scale = 1f;
        }
        [System.Serializable]
        public class CelestialObjectDefPosition
        {
            public Vector3 positionAU;
            public Vector3 rotation;
            /// <summary>
            /// The infinite defaults leave scale unbounded on each side until a limit is set.
            /// </summary>
            public float maxScale = Mathf.Infinity;
            public float minScale = -Mathf.Infinity;
            public CelestialObjectDefinition celestialObjectDefinition;
            
        }
        
        public Sprite MoodImage;

        /// <summary>
        /// The system's model on the astral table, and the settings its sectors are played with.
        /// </summary>
        public GameObject _previewModel;
        public SolarSystemSettings _system = new SolarSystemSettings();
        public Vector3 PositionLY;
        [Tooltip("Auto calculated by sector bounds")]
        public Vector3 CenterPositionAU;
        public StarCluster ParentStarCluster;
        /// <summary>
        /// Data saved under the old lowercase field name still loads into Sun; the other
        /// FormerlySerializedAs fields work the same way.
        /// </summary>
        [FormerlySerializedAs("sun")]
        public SunDescription Sun;
        
        public DirectionalColorGradingValues DirectionalColorGradingValues;

        [FormerlySerializedAs("celestialObjectList")]
        public CelestialObjectDefPosition[] CelestialObjectList;
        [FormerlySerializedAs("backgroundObjectPrefabs")]
        public BackgroundObjectPrefab[] BackgroundObjectPrefabs;
        public List<Sector> Sectors;
        public Sector StagingSector;
        public Sector ExitSector;
        public Sector InterdictionSector;
        
        [CsTagRef]
        public List<ScriptableObjectRef> Tags;


        public void OnValidate()
        {
            // Removes null entries, so code that walks Sectors only sees assigned sectors.
            Sectors.RemoveAll(x => x == null);
        }

        /// <summary>
        /// The system as a flag: one bit for its place in its star cluster; no system, or one in no
        /// cluster, is no flag.
        /// </summary>
        public static explicit operator int(SolarSystem system)
        {
            int index = system != null && system.ParentStarCluster != null && system.ParentStarCluster.SolarSystems != null
                ? system.ParentStarCluster.SolarSystems.IndexOf(system)
                : -1;
            // Index 3 gives 1 << 3 = 8, and a system missing from its cluster's list (IndexOf -1)
            // gives 0. C# uses only the low five bits of the shift count, so index 31 gives
            // int.MinValue and index 32 wraps to 1.
            return index < 0 ? 0 : 1 << index;
        }
    }
}
