/*
 * Drives the fabricator's recycler and copier animators and FMOD emitters from the state events of
 * a CarryableFactoryLogic. Awake takes that logic object from the sibling CarryableFactoryLogicPUN
 * and subscribes four handlers. Only the print and recycler state handlers act: each maps the new
 * CarryableFactoryProcessState onto animator bools, a Success audio parameter and play or stop
 * calls. Awake needs the PUN component to have set its _factoryLogic field already.
 */
using Gameplay.Carryables;
using SYSALIN.Objects;
using SYSALIN.Ship.Modules;
using FMODUnity;
using UnityEngine;
using System.Runtime.CompilerServices;

namespace Gameplay.Factory
{
    public class CarryableFactoryAnimationController : MonoBehaviour
    {
        [Header("Animation")]
        [SerializeField]
        public Animator recyclerAnimator;

        [SerializeField]
        public Animator copierAnimator;

        [Header("Audio")]
        [SerializeField]
        public StudioEventEmitter recyclerProcessing;

        [SerializeField]
        public StudioEventEmitter copierProcessing;

        [Header("Debug")]
        [SerializeField]
        public GameObject[] toggleOnWhenPrinting;

        /// <summary>
        /// Shared with the PUN component, and every handler below is driven by its events.
        /// </summary>
        public CarryableFactoryLogic _factoryLogic;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Awake()
        {
            // This reads the field the PUN component sets in its own Awake, so the subscriptions
            // below throw if that Awake has not run yet.
            _factoryLogic = GetComponent<CarryableFactoryLogicPUN>()._factoryLogic;
            // Subscribe to events
            _factoryLogic.ObjectToPrintChanged += ObjectToPrintChanged;
            _factoryLogic.RecyclerCarryableChanged += RecyclerCarryableChanged;
            _factoryLogic.PrintStateChanged += PrintStateChanged;
            _factoryLogic.RecyclerStateChanged += RecyclerStateChanged;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ObjectToPrintChanged(CarryableObject obj)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CopierCarryableChanged(CarryableObject obj)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RecyclerCarryableChanged(CarryableObject obj)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PrintStateChanged(CarryableFactoryProcessState state)
        {
            // Waiting sets both Recycling and RecyclingBlank on the copier animator, and Finishing
            // sets only RecyclingFinishing. Idle and Failed clear all three.
            copierAnimator.SetBool("Recycling", state == CarryableFactoryProcessState.Waiting);
            copierAnimator.SetBool("RecyclingBlank", state == CarryableFactoryProcessState.Waiting);
            copierAnimator.SetBool("RecyclingFinishing", state == CarryableFactoryProcessState.Finishing);
            // Success is 0 only for Failed and 1 for every other state, including Idle.
            copierProcessing.SetParameter("Success", state == CarryableFactoryProcessState.Failed ? 0f : 1f);

            // Only Waiting and Idle start or end the effects, so Finishing and Failed leave the
            // debug objects and the sound as they were.
            if (state == CarryableFactoryProcessState.Waiting)
            {
                ToggleObjects(true);
                copierProcessing.Play();
            }

            if (state == CarryableFactoryProcessState.Idle)
            {
                ToggleObjects(false);
                copierProcessing.Stop();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CopierStateChanged(CarryableFactoryProcessState state)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RecyclerStateChanged(CarryableFactoryProcessState state)
        {
            // This uses the same mapping as the copier, without the RecyclingBlank bool or the
            // debug objects.
            recyclerAnimator.SetBool("Recycling", state == CarryableFactoryProcessState.Waiting);
            recyclerAnimator.SetBool("RecyclingFinishing", state == CarryableFactoryProcessState.Finishing);
            recyclerProcessing.SetParameter("Success", state == CarryableFactoryProcessState.Failed ? 0f : 1f);

            if (state == CarryableFactoryProcessState.Waiting)
                recyclerProcessing.Play();

            if (state == CarryableFactoryProcessState.Idle) recyclerProcessing.Stop();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ToggleObjects(bool show)
        {
            // Every entry of toggleOnWhenPrinting is set, so the array must hold no null slots.
            foreach (var item in toggleOnWhenPrinting) item.SetActive(show);
        }
    }
}
