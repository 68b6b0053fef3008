/*
 * Asset that describes a celestial object: a near and a far environment prefab chosen by distance,
 * plus a simpler prefab for the galaxy map.
 */
using DG.DemiLib;
using ResourceAssets;
using UnityEngine;

namespace Code.Gameplay
{
    [CreateAssetMenu(menuName = "CG/Galaxy/CelestialObjectDefinition")]
    public class CelestialObjectDefinition : ScriptableObject
    {
        [Tooltip("Environment")]
        public GameObjectRef prefabNear;
        public GameObjectRef prefabFar;
        public float NearLODLimit;
    
        [Tooltip("Galaxy Map")]
        public GameObjectRef prefabSimple;

        public GameObjectRef SelectGameObjectRef(float lightyearDistance)
        {
            // The limit is inclusive. With NearLODLimit 2, a distance of 2 returns prefabNear and
            // 2.1 returns prefabFar.
            return lightyearDistance <= NearLODLimit ? prefabNear : prefabFar;
        }
    }
}
