/*
 * Drives the sound and beam effects for a CarryableAttractor, and animates a scoop model from the
 * same attractor and ship state. Each frame CarryableAttractorFx sets a drone sound level and pops
 * a share of the attractor links every 0.3 seconds. It also keeps one bent-mesh beam, with an
 * optional glow billboard, for each orbiting object in range, holding these in two parallel lists
 * that it creates, reuses, hides and destroys in a fixed order. GravityScoopAnimator sets Animator
 * bools so that exactly one of idle, attracting or stressed is requested.
 */
using System.Collections.Generic;
using SYSALIN.Graphics;
using SYSALIN.Objects;
using FMODUnity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.VFX;

namespace SYSALIN.Ship.Modules
{
    public class CarryableAttractorFx : MonoBehaviour
    {
        /// <summary>
        /// Set in the inspector or, when left empty, taken from the same GameObject in Start;
        /// Update dereferences it without a check, so it must be set by the first frame.
        /// </summary>
        [SerializeField] public CarryableAttractor gravityScoopModule;

        /// <summary>
        /// FMOD emitter: its "hum" parameter tracks how full the attractor is, and DroningSound
        /// sets its "pop" parameter.
        /// </summary>
        [SerializeField] public StudioEventEmitter droneSoundPlayer;

        /// <summary>
        /// Prefab cloned under this transform for every new beam.
        /// </summary>
        [SerializeField] public MeshBend MeshBendEntry;

        /// <summary>
        /// Optional; when null, beams are created without a glow billboard.
        /// </summary>
        [SerializeField] public GameObject GlowBillboardPrefab;

        /// <summary>
        /// Beam material colour while FlatlineForecast3.Value is zero or below; stressedBeamColor
        /// is used once it goes above zero.
        /// </summary>
        [SerializeField] public Color normalBeamColor;
        [SerializeField] public Color stressedBeamColor;

        public UnityEvent OnPullTick;

        /// <summary>
        /// Counts down by frame time; once it drops below zero it is reset to 0.3 seconds and a
        /// pull tick runs.
        /// </summary>
        public float _tickTimer = 0;

        /// <summary>
        /// Parallel to _lineRendererValues: index i holds the hash code of the object that caused
        /// entry i to be created, and both lists are added to and removed from at the same index.
        /// </summary>
        public List<int> _lineRendererKeys = new List<int>();
        public List<LineFx> _lineRendererValues = new List<LineFx>();

        /// <summary>
        /// One beam: the bent mesh, the object it points at (null when the entry is free) and its
        /// glow billboard.
        /// </summary>
        public class LineFx
        {
            public MeshBend meshBend;
            public CarryableObject targetOrbitObject;
            public GameObject GlowBillboard;
            public VisualEffect VisualEffect;
        }

        /// <summary>
        /// Smoothed 0–1 fill level that is fed to the "hum" parameter.
        /// </summary>
        public float _droneSoundIntensity = 0;
        /// <summary>
        /// Recomputed every frame in UpdateInterval; true only when the attractor exists, is
        /// powered and the ship is not flatlined.
        /// </summary>
        public bool _isPowered = false;

        public void Start()
        {
            // Unity's bool conversion treats a destroyed or unassigned reference as false, so this
            // fallback also replaces a destroyed reference.
            gravityScoopModule = gravityScoopModule ? gravityScoopModule : GetComponent<CarryableAttractor>();
        }

        public void UpdateInterval()
        {
            if (gravityScoopModule && gravityScoopModule.IsPowered &&
                gravityScoopModule.Node.Ship.Crit.State != Gameplay.Ship.ShipCrit.ShipState.Flatlined)
            {
                _isPowered = true;
            }
            else
            {
                _isPowered = false;
            }

            if (gravityScoopModule)
            {
                // The target level is the sum of the four orbit set counts divided by maxObjects
                // and clamped to 0–1, and the current value moves toward it by 10 × frame time
                // each frame. For example, 6 objects with maxObjects 12 give 0.5, and at 60 fps
                // each frame closes about a sixth of the remaining gap.
                _droneSoundIntensity = Mathf.Lerp(_droneSoundIntensity,
                        Mathf.Clamp(
                            (gravityScoopModule.MetalsOrbit.Count + gravityScoopModule.MetalsRecentlyOrbited.Count +
                             gravityScoopModule.CarryablesOrbit.Count +
                             gravityScoopModule.CarryablesRecentlyOrbited.Count) /
                            (float)gravityScoopModule.maxObjects, 0f, 1f), 10f * Time.deltaTime);
                // The smoothed value keeps updating while unpowered, so the hum comes back at the
                // current fill level instead of ramping up from zero.
                if (_isPowered)
                {
                    droneSoundPlayer.SetParameter("hum", _droneSoundIntensity);
                }
                else
                {
                    droneSoundPlayer.SetParameter("hum", 0);
                }
            }
        }

        public void Update()
        {
            UpdateInterval();
            var oddsOfPlaying = 1;
            oddsOfPlaying = Mathf.Clamp(oddsOfPlaying+1000,0,100);
            bool shouldPlayBeamSounds = oddsOfPlaying >= Random.Range(1, 100);

            _tickTimer -= Time.deltaTime;
            if (_tickTimer < 0)
            {
                _tickTimer = 0.3f;
                DoPullTicking();
            }

            // Beams are maintained in the first branch. The else branch only disables the beam
            // meshes and hides the billboards, keeping their entries so they can be enabled again
            // without new instances.
            if (!shouldPlayBeamSounds || !gravityScoopModule.Node.Ship.Crit.isShipFlatlined)
            {
                // All four sets are scanned, so objects that orbited recently keep a beam as well
                // as those orbiting now.
                var orbits = new List<HashSet<CarryableObject>>();
                orbits.Add(gravityScoopModule.CarryablesOrbit);
                orbits.Add(gravityScoopModule.MetalsOrbit);
                orbits.Add(gravityScoopModule.CarryablesRecentlyOrbited);
                orbits.Add(gravityScoopModule.MetalsRecentlyOrbited);

                foreach (var orbit in orbits)
                {
                    foreach (var item in orbit)
                    {
                        // Skips entries whose object was destroyed or deactivated while still in a
                        // set.
                        if (!item || !item.gameObject.activeInHierarchy)
                        {
                            continue;
                        }

                        // Squared distances avoid a square root. With currentAttractorRange 20 the
                        // cutoff is 25 units, so an object with sqrMagnitude above 625 gets no
                        // beam.
                        if ((transform.position - item.transform.position).sqrMagnitude >
                            Mathf.Pow(gravityScoopModule.currentAttractorRange + 5f, 2f))
                        {
                            continue;
                        }

                        int key = item.GetHashCode();
                        // An entry created for this object that still points at it means the beam
                        // already exists.
                        if (_lineRendererKeys.Contains(key) && _lineRendererValues[_lineRendererKeys.IndexOf(key)].targetOrbitObject == item)
                        {
                            continue;
                        }

                        // A free entry has no target and a mesh that is not active and enabled;
                        // such entries are left over from beams dropped in the previous frame's
                        // cleanup pass.
                        var lineFxToUse = _lineRendererValues.Find(o =>
                            !o.targetOrbitObject && o.meshBend.isActiveAndEnabled == false);
                        if (lineFxToUse == null)
                        {
                            var newBendObject = Instantiate(MeshBendEntry, transform);
                            // The billboard is parented to the beam object, so destroying the beam
                            // object also destroys it.
                            GameObject newGlowBillboard = GlowBillboardPrefab ? Instantiate(GlowBillboardPrefab, newBendObject.transform) : null;

                            lineFxToUse = new LineFx()
                            {
                                meshBend = newBendObject,
                                targetOrbitObject = null,
                                GlowBillboard = newGlowBillboard,
                            };
                            // New entries are appended to both lists together to keep the indexes
                            // aligned.
                            _lineRendererKeys.Add(key);
                            _lineRendererValues.Add(lineFxToUse);
                        }

                        if (!lineFxToUse.meshBend.gameObject.activeInHierarchy)
                            lineFxToUse.meshBend.gameObject.SetActive(true);
                        lineFxToUse.meshBend.start = transform;
                        lineFxToUse.meshBend.end = item.transform;
                        // Reset to zero on every assignment; the cleanup pass below raises it to
                        // 10 while FlatlineForecast3 is positive.
                        lineFxToUse.meshBend.CutVelocity = 0;
                        if (lineFxToUse.meshBend.isActiveAndEnabled == false)
                            lineFxToUse.meshBend.enabled = true;

                        // Replaces a destroyed billboard's Unity-null reference with a true null,
                        // so the checks that follow see it as absent.
                        lineFxToUse.GlowBillboard = lineFxToUse.GlowBillboard ? lineFxToUse.GlowBillboard : null;
                        if (lineFxToUse.GlowBillboard && lineFxToUse.GlowBillboard.activeInHierarchy == false)
                        {
                            lineFxToUse.GlowBillboard.SetActive(true);
                            // This local-space midpoint is used only for the first placement after
                            // activation; the cleanup pass moves the billboard to the world-space
                            // midpoint on every frame the beam keeps a target.
                            lineFxToUse.GlowBillboard.transform.localPosition =
                                Vector3.Lerp(transform.localPosition, item.transform.localPosition, 0.5f);
                        }

                        // Set last so that the cleanup pass below treats this entry as in use.
                        lineFxToUse.targetOrbitObject = item;
                    }
                }

                // Entries without a target at this point are hidden here, then removed and
                // destroyed after the loop, because the list cannot change while it is being
                // enumerated.
                List<LineFx> disableLinesMarkedForDeletion = new List<LineFx>();
                foreach (var lineRendererFx in _lineRendererValues)
                {
                    if (!lineRendererFx.targetOrbitObject)
                    {
                        lineRendererFx.meshBend.gameObject.SetActive(false);
                        if (lineRendererFx.GlowBillboard)
                        {
                            lineRendererFx.GlowBillboard.SetActive(false);
                        }

                        disableLinesMarkedForDeletion.Add(lineRendererFx);
                        continue;
                    }

                    // The next three checks drop the target when the ship is flatlined, when the
                    // attractor is unpowered, or when the target has gone inactive or moved beyond
                    // range plus 5. A dropped entry is hidden now but kept, so a later frame
                    // either reuses it or destroys it.
                    if (gravityScoopModule && gravityScoopModule.Node && gravityScoopModule.Node.Ship &&
                        gravityScoopModule.Node.Ship.Crit.isShipFlatlined)
                    {
                        lineRendererFx.targetOrbitObject = null;
                    }

                    if (gravityScoopModule && gravityScoopModule.IsPowered is false)
                    {
                        lineRendererFx.targetOrbitObject = null;
                    }

                    if (lineRendererFx.targetOrbitObject &&
                        (!lineRendererFx.targetOrbitObject.gameObject.activeInHierarchy ||
                         (transform.position - lineRendererFx.targetOrbitObject.transform.position).sqrMagnitude >
                         Mathf.Pow(gravityScoopModule.currentAttractorRange + 5f, 2f)))
                    {
                        lineRendererFx.targetOrbitObject = null;
                    }

                    if (!lineRendererFx.targetOrbitObject)
                    {
                        lineRendererFx.meshBend.gameObject.SetActive(false);
                        if (lineRendererFx.GlowBillboard)
                        {
                            lineRendererFx.GlowBillboard.SetActive(false);
                        }
                        continue;
                    }
                    lineRendererFx.meshBend.enabled = true;
                    lineRendererFx.meshBend.start = transform;
                    lineRendererFx.meshBend.end = lineRendererFx.targetOrbitObject.transform;

                    Material beamMaterial = null;
                    // Takes the first non-null material on the beam's renderer; if there is none,
                    // only the cut velocity below changes.
                    foreach (var mat in lineRendererFx.meshBend.GetComponent<Renderer>().materials)
                    {
                        if (!mat) continue;
                        beamMaterial = mat;
                        break;
                    }
                    if (gravityScoopModule && gravityScoopModule.Node && gravityScoopModule.Node.Ship)
                    {
                        // Colour and cut velocity switch on the same test: FlatlineForecast3.Value
                        // above zero gives stressedBeamColor and CutVelocity 10, otherwise
                        // normalBeamColor and 0.
                        if (beamMaterial)
                            beamMaterial.color =
                                gravityScoopModule.Node.Ship.CommonModule.FabricatorAlloyResource.FlatlineForecast3.Value >
                                0f
                                    ? stressedBeamColor
                                    : normalBeamColor;
                        lineRendererFx.meshBend.CutVelocity =
                            gravityScoopModule.Node.Ship.CommonModule.FabricatorAlloyResource.FlatlineForecast3.Value >
                            0f
                                ? 10f
                                : 0f;
                    }

                    if (lineRendererFx.GlowBillboard)
                    {
                        // World-space midpoint, computed as target + (self − target) × 0.5. With
                        // the module at (0,0,0) and the target at (10,0,0), the billboard sits at
                        // (5,0,0).
                        lineRendererFx.GlowBillboard.transform.position =
                            lineRendererFx.targetOrbitObject.transform.position +
                            ((transform.position - lineRendererFx.targetOrbitObject.transform.position) * 0.5f);
                    }
                }

                foreach (var o in disableLinesMarkedForDeletion)
                {
                    var index = _lineRendererValues.IndexOf(o);
                    if (index > -1)
                    {
                        _lineRendererKeys.RemoveAt(index);
                        _lineRendererValues.RemoveAt(index);
                    }
                    // Destroying the beam object also removes its child billboard.
                    Destroy(o.meshBend.gameObject);
                }
            }
            else
            {
                StopAllCoroutines();
                foreach (var lineRendererFx in _lineRendererValues)
                {
                    lineRendererFx.meshBend.enabled = false;
                    if (lineRendererFx.GlowBillboard)
                    {
                        lineRendererFx.GlowBillboard.SetActive(false);
                    }
                }
            }
        }

        public void DroningSound()
        {
            // && binds tighter than ||, so the test reads as (module present and Node null) or
            // (ship breached and Integrity.isCurved false); either case returns before "pop" is
            // set.
            if (gravityScoopModule &&
                gravityScoopModule.Node is null || (gravityScoopModule.Node.Ship.Crit.IsShipBreached() &&
                                                    !gravityScoopModule.Node.Ship.Integrity
                                                                          .isCurved))
            {
                return;
            }

            droneSoundPlayer.SetParameter("pop", 10);
        }

        public void DoPullTicking()
        {
            var ticksToProcess = new List<CarryableAttractorLink>();
                ticksToProcess.AddRange(gravityScoopModule.AttractorLinks);

                // One third of the links, rounded down, with a minimum of one: 10 links pop 3 and
                // 2 links pop 1. With no links the clamp still yields 1, but the Count bound in
                // the loop stops it before any index is read.
                var numToProcess = Mathf.Clamp(ticksToProcess.Count / 3, 1, ticksToProcess.Count);
                for (int i = 0; i < numToProcess && i < ticksToProcess.Count; i++)
                {
                    if (ticksToProcess[i] != null)
                    {
                        // Null entries are skipped but still count toward the number processed.
                        ticksToProcess[i].attractingPartFx.Pop();
                    }
                }
        }
    }

    /// <summary>
    /// Requests one of three Animator states from the attractor and ship state. It has no Update of
    /// its own, so the state changes only when UpdateInterval is called.
    /// </summary>
    public class GravityScoopAnimator : MonoBehaviour
    {

        [SerializeField]
        public CarryableAttractor gravityScoopModule;
        public Animator animator;

        /// <summary>
        /// Hashes of the bool parameter names. The Play and Stop methods also compare them with the
        /// current state's short name hash, which matches only when a layer-0 state has the same
        /// name as the parameter.
        /// </summary>
        public static readonly int AnimAttractingTarget = Animator.StringToHash("AttractingTarget");
        public static readonly int AnimStressedTarget = Animator.StringToHash("StressedTarget");
        public static readonly int AnimIdle = Animator.StringToHash("Idle");

        /// <summary>
        /// Compared squared: beyond 400 units (160000 squared) from the observer's origin, Start
        /// stops the animation.
        /// </summary>
        public const float DISTANCE_THRESHOLD = 400f;

        /// <summary>
        /// Reset runs in the editor when the component is added or reset, so the reference is
        /// filled before play; Awake repeats the lookup at runtime.
        /// </summary>
        public void Reset()
        {
            animator = GetComponentInChildren<Animator>();
        }

        public void Awake()
        {
            animator = GetComponentInChildren<Animator>();
        }

        public void Start()
        {
            // Every other method needs an Animator, so without one the component removes itself.
            if (!animator)
            {
                Destroy(this);
                return;
            }
            
            animator.SetBool(AnimAttractingTarget, false);
            // Starts in the stressed state when the ship's NodeResource is already exhausted; any
            // null link in the chain gives false.
            animator.SetBool(AnimStressedTarget,
                gravityScoopModule && gravityScoopModule.Node && gravityScoopModule.Node.Ship &&
                gravityScoopModule.Node.Ship.CommonModule.NodeResource.IsExhausted);

            // Without an owned player object there is no distance to test, so the initial bools
            // stay as they are.
            if (ServiceRegistry.PlayerBootstrap.ownedPlayerGO == null)
            {
                return;
            }
            
            var comp = GetComponent<ShipDistanceObserver>();
            if (comp)
            {
                var playerPos = comp.OriginTransform.position;
                var dist = Vector3.SqrMagnitude(transform.position - playerPos);
                if (dist > DISTANCE_THRESHOLD * DISTANCE_THRESHOLD)
                    StopAnimation();
            }
        }

        public void UpdateInterval()
        {
            if (!animator)
                return;
            
            if (!gravityScoopModule)
            {
                StopAnimation();
                return;
            }
                
            // Checked in priority order. A missing node or ship, a breached ship whose
            // Integrity.isCurved is false, or no owned player stops the animation. Otherwise an
            // exhausted NodeResource wins over attracting, which needs at least one object in
            // CarryablesOrbit.
            if (!gravityScoopModule.Node || !gravityScoopModule.Node.Ship ||
                (gravityScoopModule.Node.Ship.Crit.IsShipBreached() &&
                 !gravityScoopModule.Node.Ship.Integrity.isCurved) ||
                !ServiceRegistry.PlayerBootstrap.ownedPlayerGO)
                StopAnimation();
            else if (gravityScoopModule.Node.Ship.CommonModule.NodeResource.IsExhausted)
                PlayStressedAnimation();
            else if (gravityScoopModule.CarryablesOrbit.Count > 0)
                PlayAttractAnimation();
            else
                StopAnimation();
        }

        public void StopAnimation()
        {
            // Returns without touching any parameter when layer 0 is already in the matching
            // state, so repeated calls leave the Animator alone.
            if (animator.GetCurrentAnimatorStateInfo(0).shortNameHash == AnimIdle) return;

            animator.SetBool(AnimAttractingTarget, false);
            animator.SetBool(AnimAttractingTarget, false);
            animator.SetBool(AnimStressedTarget, false);
            animator.SetBool(AnimIdle, true);
        }

        public void PlayAttractAnimation()
        {
            if (animator.GetCurrentAnimatorStateInfo(0).shortNameHash == AnimAttractingTarget) return;

            animator.SetBool(AnimAttractingTarget, true);
            animator.SetBool(AnimAttractingTarget, true);
            animator.SetBool(AnimStressedTarget, false);
            animator.SetBool(AnimIdle, false);
        }

        public void PlayStressedAnimation()
        {
            if (animator.GetCurrentAnimatorStateInfo(0).shortNameHash == AnimStressedTarget) return;

            animator.SetBool(AnimAttractingTarget, false);
            animator.SetBool(AnimAttractingTarget, false);
            animator.SetBool(AnimStressedTarget, true);
            animator.SetBool(AnimIdle, false);
        }
    }
}
