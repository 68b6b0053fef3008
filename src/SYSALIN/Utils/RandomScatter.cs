/*
 * Settings for scattering a number of copies of a prefab within a radius.
 */
using ResourceAssets;
using UnityEngine;
using Random = UnityEngine.Random;
namespace SYSALIN.Utils

{
    public class RandomScatter : MonoBehaviour
    {
        public GameObject prefab;
        public int count;
        public float radius;
    }
}
