/*
 * Replaces a triggered payload with spawned objects and then removes the payload. On trigger it
 * either spawns one random pick per ReplacementObjects entry at once or, when delayBetweenSpawns
 * is positive, runs SpawnAndSelfDestroy. That coroutine spawns the objects one at a time while the
 * payload stays non-Idle. Launch and unpriming stop the coroutine, and stopped priming unprimes
 * the payload. Subclasses change where objects appear by overriding SpawnObject.
 */
using ResourceAssets;
using System;
using System.Collections;
using System.Collections.Generic;
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Utils;
using UnityEngine;

namespace SYSALIN.Ship.Object
{
    public class PayloadReplaceGameplayEffect : PayloadGameplayEffect
    {
        [SerializeField] public List<MonoBehaviourRef> ReplacementObjects;
        [SerializeField] public float delayBetweenSpawns;
        [SerializeField] public float delayBeforeDestruction;

        public Grabbable GrabbableObject;

        public Coroutine spawningObjectsCoroutine;
        public Action OnObjectSpawned;

        public bool OverridePayloadIsInteractive() =>
            false;

        public override void OnAwake()
        {
        }

        public override void OnPayloadPrimingStarted(Payload payload)
        {
        }

        public override void OnPayloadPrimingCompleted(Payload payload)
        {
        }

        public override void OnPayloadPrimingStopped(Payload payload)
        {
            // Unprime sets Idle before raising its events. If this handler is reached again
            // through Unprime's OnPrimingStopped, the state check ends the recursion.
            payload.Unprime();
        }

        public override void OnPayloadLaunched(Payload payload)
        {
            if (spawningObjectsCoroutine != null)
            {
                StopCoroutine(spawningObjectsCoroutine);
                spawningObjectsCoroutine = null;
            }

            gameObject.SetActive(false);
        }

        public override void OnTriggeringEffect(Payload payload)
        {
            MonoBehaviourRef spawnable = ReplacementObjects.GetRandomElement();
            // The immediate branch spawns ReplacementObjects.Count objects in total: the first
            // pick plus one for each remaining entry, each chosen by GetRandomElement. Example:
            // three entries give three spawns.
            if (delayBetweenSpawns > 0.0f)
            {
                spawningObjectsCoroutine = StartCoroutine(SpawnAndSelfDestroy());
            }
            else
            {
                // if we don't have a delay system is going to delete us
                // in the next frame and classify us as closed.
                SpawnObject(spawnable);

                for (int i = 1; i < ReplacementObjects.Count; i++)
                {
                    SpawnObject(ReplacementObjects.GetRandomElement());
                }

                if (delayBeforeDestruction > 0.0f)
                {
                    Destroy(gameObject, delayBeforeDestruction);
                }
                else
                {
                    DestroyCarryable();
                }
            }

            OnTriggered.Invoke(payload);
            // Nulling the event after the invocation drops its listeners after this one trigger.
            OnTriggered = null;
        }

        public override void OnPayloadUnprimed(Payload payload)
        {
            if (spawningObjectsCoroutine != null)
            {
                StopCoroutine(spawningObjectsCoroutine);
                spawningObjectsCoroutine = null;
            }
        }

        public IEnumerator SpawnAndSelfDestroy()
        {
            int spawnedObjects = 0;

            // The loop runs until one object per entry has spawned, the payload is gone, or the
            // payload returns to Idle. Leaving for either of the last two reasons ends the
            // coroutine without destroying this object.
            while (ReplacementObjects.Count > 0
                && Payload
                && Payload.State != Payload.PayloadState.Idle)
            {
                var spawnable = ReplacementObjects.GetRandomElement();

                // A null entry is skipped after waiting one frame.
                if (spawnable == null || spawnable.Get() == null)
                {
                    yield return null;
                    continue;
                }

                // doesn't exist on projectile shooter.
                if (Payload && Payload.State == Payload.PayloadState.Primed && GrabbableObject != null)
                {
                    // A payload that is still Primed and has a grabbable is detached from its
                    // launcher and marked as dropped before the spawn.
                    Payload.Launcher.CurrentPayload = null;
                    GrabbableObject.SetGrabChange(AbstractGrabbable.GrabChange.Dropped);
                }

                OnObjectSpawned?.Invoke();

                SpawnObject(spawnable);
                spawnedObjects += 1;

                // Example: three entries with delayBetweenSpawns 0.2 spawn at 0, 0.2 and 0.4 s,
                // and destruction starts after the third wait, at about 0.6 s. Null entries cost a
                // frame and are not counted.
                yield return new WaitForSeconds(delayBetweenSpawns);

                // Destruction is delayed only when delayBeforeDestruction is positive.
                if (spawnedObjects >= ReplacementObjects.Count)
                {
                    if (delayBeforeDestruction > 0.0f)
                    {
                        Destroy(gameObject, delayBeforeDestruction);
                    }
                    else
                    {
                        DestroyCarryable();
                    }

                    yield break;
                }
            }
        }

        public virtual void SpawnObject(MonoBehaviourRef objectToSpawn)
        {
            // Default placement puts the object at the payload, facing along its forward axis.
            objectToSpawn.GetPVSpawn(transform.position,
                transform.forward, unspawnable: true);
        }

        public void DestroyCarryable()
        {
            // A carried payload is dropped first, so the carrier lets go before the object is
            // destroyed. The Unity boolean check on this then returns early if the component was
            // already destroyed during the drop.
            if (Payload.IsBeingCarried)
            {
                Payload.Drop(Payload.transform.position, Payload.transform.rotation);
            }

            // It's possible that destroy fails in this case? Because we
            // call it inside of OnTriggered.Invoke?
            if (!this)
                return;

            Destroy(gameObject);
        }
    }
}
