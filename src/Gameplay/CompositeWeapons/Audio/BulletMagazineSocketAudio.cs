/*
 * Plays FMOD sound events in response to a BulletMagazine on the same GameObject, with one emitter
 * each for a payload being consumed, inserted into a socket or removed from it. Awake subscribes
 * the three handlers and OnDestroy removes the same three, so the magazine keeps no references to
 * this component once it is destroyed.
 */
using SYSALIN.Ship.Hull;
using FMODUnity;
using System.Runtime.CompilerServices;
using UnityEngine.Events;
using UnityEngine;
using SYSALIN.Ship.Object;

namespace Gameplay.CompositeWeapons.Audio
{
    public class BulletMagazineSocketAudio : MonoBehaviour
    {
        public BulletMagazine _magazine;

        [Header("Audio")]
        [SerializeField] public StudioEventEmitter payloadAmmoDepletedAudio;
        [SerializeField] public StudioEventEmitter payloadAmmoInsertedAudio;
        [SerializeField] public StudioEventEmitter payloadAmmoRemovedAudio;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Awake()
        {
            // GetComponent searches only this GameObject, so a BulletMagazine must sit beside this
            // component or the subscriptions below throw.
            _magazine = GetComponent<BulletMagazine>();
            _magazine.onSocketPayloadConsumed.AddListener(OnSocketPayloadConsumed);
            _magazine.onSocketPayloadInserted.AddListener(OnSocketPayloadInserted);
            _magazine.onSocketPayloadRemoved.AddListener(OnSocketPayloadRemoved);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDestroy()
        {
            _magazine.onSocketPayloadConsumed.RemoveListener(OnSocketPayloadConsumed);
            _magazine.onSocketPayloadInserted.RemoveListener(OnSocketPayloadInserted);
            _magazine.onSocketPayloadRemoved.RemoveListener(OnSocketPayloadRemoved);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnSocketPayloadRemoved(CarryablesSocket a)
        {
            payloadAmmoRemovedAudio.Play();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnSocketPayloadInserted(CarryablesSocket a, ResourceContainer __)
        {
            payloadAmmoInsertedAudio.Play();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnSocketPayloadConsumed()
        {
            payloadAmmoDepletedAudio.Play();
        }
    }
}
