/*
 * Sector asset: a playable location inside a solar system. It holds its AU position, atmosphere,
 * environment theme, player entry point, placed object definitions, named points, possible twists
 * and encounter table. OnInitializeSector calls StartLoadingAssets(1) and hands a coroutine to the
 * game's coroutine helper. That coroutine spawns each placed object definition in array order
 * under the given parent, then calls TryStopLoading.
 */
using System.Collections;
using System.Collections.Generic;
using SYSALIN.Game;
using Code.Utilities;
using DG.DemiLib;
using Gameplay.Atmosphere;
using ResourceAssets;
using UnityEngine;
using UnityEngine.Rendering;
using Random = UnityEngine.Random;

namespace Code.Gameplay
{
    [CreateAssetMenu(menuName = "CG/Galaxy/Sector", order = 3)]
    public partial class Sector : UniverseLocation
    {
        [System.Serializable]
        public class SectorObjectGroupReference
        {
            [CsObjectGroupRef]
            public ScriptableObjectRef groupReference;
            public Vector3 position;
        }
        
        [System.Serializable]
        public class SectorObjectReference
        {
            public SectorObjectDefinition sectorObject;
            public Vector3 position;
            public Quaternion rotation;

            /// <summary>
            /// Passed to the definition's Instantiate, which seeds its generator with it, so the
            /// same seed yields the same scatter offsets.
            /// </summary>
            public int seed;
        }
        
        [System.Serializable]
        public class SectorPointReference
        {
            public Vector3 position;
            public SectorPoint sectorPoint;
        }
        
        [System.Serializable]
        public class ImpulseEnterPoint
        {
            /// <summary>
            /// Data saved under the old lowercase field name still loads into Position.
            /// </summary>
            [UnityEngine.Serialization.FormerlySerializedAs("position")]
            public Vector3 Position;
            public Vector3 LookDirectionPosition;

            /// <summary>
            /// Faces from Position toward LookDirectionPosition. For example, Position (0,0,0) and
            /// a look point of (0,0,10) give the identity rotation.
            /// </summary>
            public Quaternion Rotation => Quaternion.LookRotation(LookDirectionPosition - Position);
        }

        public Vector3 PositionAU;
        public Range PositionAUOffsetRange;
        public SolarSystem ParentSolarSystem;
        public AtmosphereValues Atmosphere;
        public float PlayableAreaRadius;

        [EnvironmentThemeRef]
        public ScriptableObjectRef EnvironmentObj;
        
        public ImpulseEnterPoint PlayerShipEnterPoint;
        public SectorObjectReference[] sectorObjects;
        public SectorPointReference[] sectorPoints;
        [SectorTwistRef]
        public List<MonoBehaviourRef> PossibleTwists;
        [RandomEncounterTableRef]
        public ScriptableObjectRef RandomEncounterTable;

        public void OnInitializeSector(Transform parentTransform)
        {
            StartLoadingAssets(1);
            LocalGame.Instance.CoroutineHelper.InvokeAction(AsyncSectorObjectInstantiate(parentTransform));
        }

        
        public IEnumerator AsyncSectorObjectInstantiate(Transform parentTransform)
        {
            for (var i = 0; i < sectorObjects.Length; i++)
            {
                var sectorObject = sectorObjects[i];
                // Yielding the definition's IEnumerator makes Unity run that spawn routine to its
                // end before moving on. The extra null yield then adds one frame between
                // definitions.
                yield return sectorObject.sectorObject.Instantiate(sectorObject.seed, parentTransform, 
                    sectorObject.position, sectorObject.rotation);
                yield return null;
            }

            // This line runs only after every definition's spawn routine has finished.
            TryStopLoading();
        }
    }
}
