/*
 * Scatters copies of a prefab around a point. Instantiate draws seeded offsets inside the extents
 * box and maps each one to a cell of a grid cluster. Each cell keeps a single object, which is
 * moved to the latest offset that falls in that cell. The routine yields periodically so that
 * large counts spread over several frames.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SYSALIN.Utils;
using Code.Utilities;
using DG.DemiLib;
using ResourceAssets;
using UnityEngine;
using Random = UnityEngine.Random;
using Vector3 = UnityEngine.Vector3;

namespace Code.Gameplay
{
    [CreateAssetMenu(menuName = "CG/Galaxy/SectorObjectDefinition", order = 5)]
    public class SectorObjectDefinition : ScriptableObject
    {

        public GameObjectRef[] prefabs;
        public int spawnCount;
        public float spacing;
        public Vector3 extents;
        /// <summary>
        /// The grid is a field of the asset, so every Instantiate call on this definition shares
        /// it, including calls made for other sectors.
        /// </summary>
        public ClusterDictionary<GameObject> _gridCluster;

        public GameObject _tempLoadedPrefab;

        public IEnumerator Instantiate(int seed, Transform parentTranform, Vector3 positionOffset, Quaternion rotation)
        {
            // Seeding System.Random repeats the same offsets and rotation coin flips for a given
            // seed. Random.rotation still comes from Unity's global generator.
            var prng = new PRNG { m_rnd = new System.Random(seed) };
            
            for (int i = 0; i < spawnCount; i++)
            {
                var frontZ = extents.z / 2;
                var backZ = -frontZ;

                var rightX = extents.x / 2;
                var leftX = -rightX;

                // Offsets are centred on the origin. With extents (10, y, 4), x is drawn between
                // -5 and 5 and z between -2 and 2, while y stays 0.
                var totalOffset = new Vector3(prng.Range(leftX, rightX), 0, prng.Range(backZ, frontZ));

                    var cellCoords = PositionToCoord(totalOffset);
                    var spawned = Instantiate(prefabs[0].FetchAssetReferenceLocal());
                    // If the cell already holds an object, the lookup below returns that earlier
                    // object instead of the new copy.
                    _gridCluster.TryAdd(cellCoords, spawned);
                    
                    var focusedPrefab = _gridCluster[cellCoords];
                    // The fresh copy is destroyed, and the cell's existing object is re-parented
                    // and moved to this newer offset.
                    if (focusedPrefab != spawned) Destroy(spawned);
                    focusedPrefab.transform.SetParent(parentTranform);
                    
                    focusedPrefab.transform.localPosition = positionOffset + totalOffset;
                    // Roughly half the objects get a fully random rotation; the rest use the
                    // rotation given by the sector.
                    focusedPrefab.transform.rotation = prng.NextFloat() > 0.5f ? Random.rotation : rotation;
                    
                    var cachedRend = focusedPrefab.GetComponentsInChildren<MeshRenderer>();
                    foreach (var childMesh in cachedRend) 
                        childMesh.receiveShadows = false;
                    
                    Debug.Log($"{focusedPrefab.name} are being made at {cellCoords.ToString()}");

                // i % 32 == 0 yields at i = 0, 32, 64 and so on. The first frame therefore places
                // one object, and each later batch places 32.
                if (i % 32 == 0) yield return null;
            }
        }

        public IEnumerator NextRandomGameObject(PRNG prng)
        {
            var randPrefab = new GameObject();
            var loadPrepRoutine = null as IEnumerator;

            var i = 0;
            while (i < 1)
            {
                var focusedPrefab = prefabs[prng.NextInt() % prefabs.Length];
                
                var pObjName = UnityUtilities.GetResourceName(focusedPrefab.AssetGUID);

                if (PrefabPool.Instance.Peek(pObjName))
                {
                }
                else
                {
                    if (PrefabPool.Instance.Peek(pObjName))
                        loadPrepRoutine = PrefabPool.Instance.PreInstantiate(pObjName, 1);
                }
                i++;

                if (i % 33 == 0)
                {
                    randPrefab = new GameObject("randPrefab");
                    yield return null;
                }
            }
            _tempLoadedPrefab = randPrefab;
            yield return randPrefab;
        }

        /// <summary>
        /// Which offsets share a cell, and so get merged above, depends on how _gridCluster is
        /// configured.
        /// </summary>
        public Unity.Mathematics.int3 PositionToCoord(Vector3 position) => _gridCluster.PositionToCoord(position);
    }
}
