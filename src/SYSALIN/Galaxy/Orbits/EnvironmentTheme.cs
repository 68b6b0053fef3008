/*
 * ScriptableObject, made from the Create Asset menu, grouping an environment's directional color
 * grading, prefabs and render volume profiles.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Serialization;

namespace SYSALIN.Galaxy.Orbits
{
    [CreateAssetMenu(fileName = "EnvironmentTheme", menuName = "ScriptableObjects/EnvironmentTheme")]
    public partial class EnvironmentTheme : ScriptableObject
    {
        /// <summary>
        /// FormerlySerializedAs lets assets that stored the lowercase names still load into these
        /// fields.
        /// </summary>
        [FormerlySerializedAs("directionalColorGrading")]
        public DirectionalColorGradingValues DirectionalColorGrading;
        [FormerlySerializedAs("prefabs")]
        public GameObject[] Prefabs;
        [FormerlySerializedAs("volumeProfiles")]
        public VolumeProfile[] VolumeProfiles;
    }
}
