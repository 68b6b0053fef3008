/*
 * Holds the parts of a laser guide line: line renderers, extra objects, and nozzle and hit
 * effects. It also holds width settings that map a curve between a minimum and maximum width, a
 * maximum distance, and the isActive flag that lock-on effects set.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace VFX.Weapons
{
    public partial class LaserGuideLine : MonoBehaviour
    {
        [SerializeField]
        public LineRenderer[] lineRenderers;

        [SerializeField]
        public GameObject[] gameObjects;

        [SerializeField]
        public GameObject nozzleEffect;

        [SerializeField]
        public Transform hitEffect;

        [SerializeField]
        public bool onlyShowWhenHit;

        [SerializeField]
        public bool modifyLineWidth;

        [SerializeField]
        public AnimationCurve lineWidthCurve;

        [SerializeField]
        public float maxLineWidth;

        [SerializeField]
        public float minLineWidth;

        public float maxDistance;

        public bool isActive;
    }
}
