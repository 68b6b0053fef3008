/*
 * Flickers an electrical effect on and off at random intervals, fires an event each time it turns
 * on, and while it is on periodically refits an optional particle system's emission shape to the
 * segment between the start and end transforms. Start and Update both go through UpdateShowState,
 * which keeps one time stamp for the next on/off switch and a second for the next shape refit. The
 * endpoints can optionally drift every frame by random steps. Two helpers pick random points from
 * a transform array, and gizmos mark origin and target points when the object is selected.
 */
using System;
 using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Events;
using Object = System.Object;
using Random = UnityEngine.Random;

namespace VFX
{
    public class ElectricalLineController : MonoBehaviour
    {
        public enum LineDrawingMode
        {
            BetweenTransforms,
            SphereRandom,
            TransformsAsLines,
        }

        public GameObject VisualEffectSource;
        public Transform VisualEffectStart;
        public Transform VisualEffectEnd;
        public ParticleSystem OptionalParticleSystem;

        [SerializeField] public UnityEvent onEmission;

        [SerializeField] public LineDrawingMode drawingMode = LineDrawingMode.BetweenTransforms;
        public SphereCollider SphereCollider;
        public float SphereRadius;

        public float MaxRadiusFromOrigin;
        public float MinRadiusFromOrigin;

        public Transform[] OriginPoints;
        public Transform[] TargetPoints;

        [SerializeField] public bool wanderingEndpoints = false;
        [SerializeField] public Vector2 wanderDistance;
        [SerializeField] public float wanderSpeed;

        [SerializeField] public Vector2 minMaxTimeOff = new Vector2(0.15f, 0.2f);
        [SerializeField] public Vector2 minMaxTimeOn = new Vector2(0.01f, 0.06f);
        [SerializeField] public Vector2 particleSystemInterval = new Vector2(0.01f, 0.06f);

        public bool _isShowing = false;
        public float _timeStamp = 0;
        public float _particleSystemTimeStamp = 0;

        public Vector3 _startTargetPosition;
        public Vector3 _endTargetPosition;

        public bool _randomizeOffState;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start()
        {
            // The effect starts hidden; UpdateShowState then makes the first switch to visible
            // once Time.time passes _timeStamp, which starts at 0.
            VisualEffectSource.SetActive(false);
            UpdateShowState();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update()
        {
            UpdateShowState();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateShowState()
        {
            // The state flips only after the current phase's end time has passed; between flips
            // only the shape refit and the wandering below run.
            if (_timeStamp < Time.time)
            {
                if (_isShowing == false)
                {
                    VisualEffectSource.SetActive(true);
                    if (OptionalParticleSystem != null)
                    {
                        OptionalParticleSystem.gameObject.SetActive(true);
                    }

                    // onEmission fires once per off-to-on switch, after the visuals have been
                    // activated.
                    onEmission.Invoke();
                }
                else
                {
                    VisualEffectSource.SetActive(false);
                    if (OptionalParticleSystem != null)
                    {
                        OptionalParticleSystem.gameObject.SetActive(false);
                    }
                }

                // Flipping after acting leaves _isShowing naming the phase just entered, which the
                // duration choice below reads.
                _isShowing = !_isShowing;

                // The new phase's length comes from minMaxTimeOff when the effect has just turned
                // on and from minMaxTimeOn when it has just turned off; with the defaults it stays
                // visible 0.15 to 0.2 s and hidden 0.01 to 0.06 s.
                _timeStamp = Time.time +
                             (_isShowing ? UnityEngine.Random.Range(minMaxTimeOff.x, minMaxTimeOff.y) : UnityEngine.Random.Range(minMaxTimeOn.x, minMaxTimeOn.y));
            }

            if (_isShowing == true)
            {
                // While visible, the particle shape is refitted every particleSystemInterval
                // seconds rather than every frame.
                if (_particleSystemTimeStamp < Time.time)
                {
                    if (OptionalParticleSystem != null)
                    {
                        var shapeModule = OptionalParticleSystem.shape;
                        // Shape-module positions are local to this transform, so the segment's
                        // world midpoint is converted with InverseTransformPoint.
                        shapeModule.position = transform.InverseTransformPoint((VisualEffectEnd.position + VisualEffectStart.position) * 0.5f);
                        // X scale is half the segment length; for example endpoints 10 units apart
                        // give an X scale of 5.
                        shapeModule.scale = new Vector3((VisualEffectEnd.position - VisualEffectStart.position).magnitude * 0.5f, 1, 1);
                        // Turns the shape's X axis along the segment, then applies a fixed Euler
                        // correction; the result is stored as Euler angles because the shape
                        // module's rotation takes them in that form.
                        shapeModule.rotation = (Quaternion.FromToRotation(Vector3.right, (VisualEffectEnd.position - VisualEffectStart.position).normalized) * Quaternion.Euler(0, -90, -90)).eulerAngles;
                    }

                    _particleSystemTimeStamp = Time.time + Random.Range(particleSystemInterval.x, particleSystemInterval.y);
                }
            }

            if (wanderingEndpoints == true)
            {
                // Each frame adds a random direction times a random distance, scaled by
                // wanderSpeed and deltaTime, so the targets random-walk; the targets are
                // accumulated apart from the transforms and then written over their positions,
                // replacing any other movement of these transforms.
                _startTargetPosition += (UnityEngine.Random.onUnitSphere * UnityEngine.Random.Range(wanderDistance.x, wanderDistance.y)) * (wanderSpeed * Time.deltaTime);
                _endTargetPosition   += (UnityEngine.Random.onUnitSphere * UnityEngine.Random.Range(wanderDistance.x, wanderDistance.y)) * (wanderSpeed * Time.deltaTime);

                VisualEffectStart.position = _startTargetPosition;
                VisualEffectEnd.position = _endTargetPosition;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Vector3 GetRandomPointOnLine(Transform[] coordinates)
        {
            // The property pattern rejects both a null and an empty array, which then yield the
            // origin.
            if (coordinates is { Length: > 0 })
            {
                // Integer Random.Range excludes its upper bound, so every index in the array can
                // be picked.
                int randomIndex = UnityEngine.Random.Range(0, coordinates.Length);

                return coordinates[randomIndex].position;
            }

            return Vector3.zero;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public (Vector3, Vector3) GetTwoRandomPointsOnLine(Transform[] coordinates)
        {
            if (coordinates is { Length: > 0 })
            {
                int randomIndex = UnityEngine.Random.Range(0, coordinates.Length);
                // Picks a neighbour one step to the left or right, wrapping at both ends below:
                // with 4 points index 0 can pair with 3 and index 3 with 0, and with a single
                // point both ends are the same point.
                int randomIndexAdd = randomIndex + (UnityEngine.Random.Range(0, 2) == 0 ? -1 : 1);

                return (coordinates[randomIndex].position, coordinates[
                            randomIndexAdd < 0
                                ? coordinates.Length - 1
                                : randomIndexAdd >= coordinates.Length
                                    ? 0
                                    : randomIndexAdd]
                        .position);
            }

            return (Vector3.zero, Vector3.zero);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDrawGizmosSelected()
        {                                                                     
            // Both arrays must be non-null for these loops; the sphere radii 150 and 3 are fixed
            // values in world units.
            foreach (var originPoint in OriginPoints)
            {
                Gizmos.DrawWireSphere(originPoint.position, 150);
            }

            foreach (var targetPoint in TargetPoints)
            {
                Gizmos.DrawWireSphere(targetPoint.position, 3);
            }
        }
    }
}
