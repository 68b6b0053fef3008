/*
 * Plays FMOD audio when the HeatsinkMagazine on the same GameObject reports that it has overheated
 * or cooled down. Start subscribes the two handlers and OnDestroy removes them. The cooled-down
 * event plays overheatCooledDownAudio.
 */
using FMODUnity;
using Gameplay.CompositeWeapons;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Gameplay.CompositeWeapons.Effects
{
    public class HeatsinkAudioEffects : MonoBehaviour
    {
        [Header("OVERHEATING FEEDER settings")]
        [SerializeField] public StudioEventEmitter overheatCoolingAudio;
        [SerializeField] public StudioEventEmitter overheatCooledDownAudio;
        public HeatsinkMagazine heatsinkMagazine;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start()
        {
            // Found with GetComponent, so the magazine must share this GameObject; OnDestroy
            // relies on this same reference to unsubscribe.
            heatsinkMagazine = GetComponent<HeatsinkMagazine>();
            heatsinkMagazine.OnBecameOverheated.AddListener(OnOverheatCooling);
            heatsinkMagazine.OnBecameCooledDown.AddListener(OnCooledDown);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDestroy()
        {
            heatsinkMagazine.OnBecameOverheated.RemoveListener(OnOverheatCooling);
            heatsinkMagazine.OnBecameCooledDown.RemoveListener(OnCooledDown);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnOverheatCooling()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnCooledDown()
        {
            overheatCooledDownAudio.Play();
        }
    }
}
