/*
 * Tracks firing state for a barrel heat effect and can tint selected materials of a mesh with an
 * emissive overheat colour. OnFireStarted and OnFireStopped only set request flags and a
 * timestamp. Update acts on those requests on a later frame, and a start request first waits out
 * delayBeforeShowOverheat. FindHeatsink, run from Start, records whether the module's mount point
 * supplies a HeatsinkMagazine.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Gameplay.CompositeWeapons.Effects
{
    public class ProjectileBarrelHeatmapEffect : ProjectileBarrelEffects
    {
        [SerializeField] public MeshRenderer overheatMeshRenderer;
        [SerializeField] public Color overheatColor;
        [SerializeField] public float delayBeforeShowOverheat;
        [SerializeField] public float durationToMaxOverheat;
        [SerializeField] public float maxOverheatEmission;
        /// <summary>
        /// Indexes into overheatMeshRenderer.materials whose emission SetEmissionIntensity changes;
        /// each index must be within that array.
        /// </summary>
        public int[] relevantMaterialIndexes;
        public float currentOverheatEmission;
        public Coroutine overheatRoutine;
        public bool useHeatsink;
        public HeatsinkMagazine heatsinkMagazine;
        public float lastHeatSinkValue;
        public float overheatDelayTimer;
        public bool shouldStartOverheating;
        public bool shouldStopOverheating;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FindHeatsink()
        {
            // Called from Start once the base Start has assigned _barrel; a module without a
            // magazine has no heatsink.
            heatsinkMagazine = _barrel.AssignedModule.AssignedAmmoModule.AssignedMountPoint.ConsumableProvider?.GetComponent<HeatsinkMagazine>();
            useHeatsink = heatsinkMagazine != null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Start()
        {
            base.Start();
            FindHeatsink();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update()
        {
            if (shouldStartOverheating)
            {
                // The start request matures once Time.time reaches the timestamp set by
                // OnFireStarted. Firing at 10.0 with a 0.5 delay, this check passes from 10.5 on.
                if (overheatDelayTimer <= Time.time)
                {
                    shouldStartOverheating = false;
                    if (overheatRoutine != null)
                        StopCoroutine(overheatRoutine);
                }
            }
            // Checked after the start branch, so if a stop request and a matured start fall in the
            // same frame, both end any running overheatRoutine.
            if (shouldStopOverheating)
            {
                shouldStopOverheating = false;
                if (overheatRoutine != null)
                    StopCoroutine(overheatRoutine);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnFireStarted()
        {
            overheatDelayTimer = Time.time + delayBeforeShowOverheat;
            shouldStartOverheating = true;
            // Clearing the stop flag cancels a stop requested earlier in the same frame, so a
            // quick stop-then-start keeps the new start.
            shouldStopOverheating = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnFireStopped()
        {
            shouldStartOverheating = false;
            shouldStopOverheating = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetEmissionIntensity(float value)
        {
            for (int i = 0; i < relevantMaterialIndexes.Length; i++)
            {
                // Renderer.materials returns this renderer's own material instances, so the tint
                // does not change the shared material asset.
                var runtimeMaterial = overheatMeshRenderer.materials[relevantMaterialIndexes[i]];
                runtimeMaterial.EnableKeyword("_EMISSION");
                // Multiplying the colour by value scales all four channels, alpha included: a
                // value of 0 gives black and a value of 2 doubles the colour.
                runtimeMaterial.SetColor("_EmissiveColor", overheatColor * value);
            }
        }
    }
}
