using System;
using System.Collections;
using System.Runtime.CompilerServices;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.Serialization;

namespace VFX
{
    public class DebrisDistribution : MonoBehaviour
    {
        public enum DistributionType
        {
            Spherical,
            Torus,
            Cylinder,
            Curve
        }

        #region VARIABLES

        [SerializeField] public int overrideSeed = 0;

        [SerializeField] public bool spawnDebrisOnStart = true;
        [SerializeField] public VFX.DebrisDistribution.DistributionType debrisDistributionShape = VFX.DebrisDistribution.DistributionType.Spherical;
        [SerializeField] public float torusInnerRingPercentage = 40.0f;
        [SerializeField] public float cylinderHeight = 500.0f;
        [SerializeField] public float debrisRadius = 60.0f;
        [SerializeField] public Transform[] linePoints;
        [SerializeField] public AnimationCurve lineThicknessCurve;
        [SerializeField] public float lineThickness = 1.0f;

        [FormerlySerializedAs("scatterDebrisGroups")] [SerializeField]
        public DebrisObjectGroup[] debrisObjectGroups;

        public System.Random _rnd;
        public bool _init = false;

        public Vector3[] _positionArray;

        #endregion

        #region MONOBEHAVIOUR

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {
            overrideSeed = 0;
            debrisRadius = 70.0f;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RandomizeSeed()
        {
            overrideSeed = UnityEngine.Random.Range(1, int.MaxValue);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Awake()
        {
            _init = true;

            _rnd = (overrideSeed > 0)
                ? new System.Random(overrideSeed)
                : new System.Random();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnEnable()
        {
            if (spawnDebrisOnStart)
                DistributeDebris();
        }

        #endregion

        #region METHODS

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DistributeDebris()
        {
            StartCoroutine(DistributeDebris(debrisRadius));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerator DistributeDebris(float radius)
        {
            yield return null;
            DestroyChildDebrisObjects();
            yield return null;

            int lodCounter = 0;
            foreach (var group in debrisObjectGroups)
            {
                var groups = group.Groups;
                foreach (var x in groups)
                {
                    int minCount = UnityEngine.Mathf.Min(x.MinDebris, x.MaxDebris);
                    int maxCount = UnityEngine.Mathf.Max(x.MaxDebris, x.MinDebris);
                    int debrisCount = _rnd.Next(minCount, maxCount);

                    GetLocalPositions(debrisCount * x.DebrisObjects.Length, radius);
                    lodCounter = 0;

                    for (int i = 0; i < debrisCount; i++)
                    {
                        foreach (var p in x.DebrisObjects)
                        {
                            var o = Instantiate(p, transform);
                            o.transform.localPosition = _positionArray[lodCounter++];
                            o.transform.localScale = o.instanceTransform.localScale;
                        }
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DestroyChildDebrisObjects()
        {
            for (var i = transform.childCount - 1; i >= 0; i--)
            {
                var t = transform.GetChild(i);
#if UNITY_EDITOR
                UnityEditor.EditorApplication.delayCall += () => { DestroyImmediate(t.gameObject); };
#else
                Destroy(t.gameObject);
#endif
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetLocalPositions(int positionCount, float radius)
        {
            Array.Resize(ref _positionArray, positionCount);

            switch (debrisDistributionShape)
            {
                case DistributionType.Torus:
                    DebrisPositionUtils.GetLocalPositionsInsideTorus(ref _positionArray, positionCount, radius,
                        torusInnerRingPercentage, _rnd);
                    break;
                case DistributionType.Cylinder:
                    DebrisPositionUtils.GetLocalPositionsInsideCylinder(ref _positionArray, positionCount, radius,
                        cylinderHeight, transform.rotation, _rnd);
                    break;
                case DistributionType.Curve:
                    DebrisPositionUtils.GetLocalPositionsInsideCurve(ref _positionArray, positionCount, linePoints,
                        lineThickness,
                        lineThicknessCurve, _rnd);
                    break;
                default:
                case DistributionType.Spherical:
                    DebrisPositionUtils.GetLocalPositionsInsideSphere(ref _positionArray, positionCount, radius, _rnd);
                    break;
            }
        }
        #endregion
    }
}
