/*
 * Asset that lists debris spawn groups; each Group pairs a set of debris prefabs with a count
 * range, and DebrisDistribution spawns that many copies of every prefab in the group.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace VFX
{
    [CreateAssetMenu(fileName = "ScatterDebrisObjectGroup", menuName = "CG/DebrisObject Group")]
    public class DebrisObjectGroup : ScriptableObject
    {
        [System.Serializable]
        public class Group
        {
            public DebrisObject[] DebrisObjects;
            /// <summary>
            /// MinDebris and MaxDebris may be given in either order because the spawner takes the
            /// min and max of the two; its upper bound is exclusive, so 2 and 5 give 2 to 4 copies.
            /// </summary>
            public int MinDebris;
            public int MaxDebris;
        }

        [SerializeField] public Group[] groups;

        public Group[] Groups {[MethodImpl(MethodImplOptions.NoInlining)] get => groups;}
    }
}
