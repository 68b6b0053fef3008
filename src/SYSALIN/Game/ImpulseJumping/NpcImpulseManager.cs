/*
 * Keeps a registry of NPC impulse jumpers keyed by network view ID, steps each one every physics
 * tick, and syncs their rigidbody state through Photon. The owner of this manager's view writes:
 * FlushToNext orders jumpers by distance from the client ship's torpedo bay and throttles each one
 * by distance and a step counter, writing a view ID followed by position, velocity and rotation.
 * Every other client reads: it stamps a snapshot, derives a latency offset and hands each record
 * to NpcImpulseJumper.DeserializeJumper. Registration raises JumperAdded or JumperRemoved, and the
 * NPC cleanup event unregisters jumpers outside the active sector.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping;
using SYSALIN.Network;
using Photon.Pun;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.Profiling;
using Debug = SYSALIN.Debug;

namespace SYSALIN.Game.ImpulseJumping
{
    public partial class NpcImpulseManager : MonoBehaviourPun, IPunObservable
    {
        /// <summary>
        /// Subscribers are stored in a private delegate, so only this class can raise the event; it
        /// fires once for each newly keyed jumper.
        /// </summary>
        public event Action<IExternallyUpdateable> JumperAdded
        {
            add => _OnJumperAdded += value;
            remove => _OnJumperAdded -= value;
        }

        public event Action<IExternallyUpdateable> JumperRemoved
        {
            add => _OnJumperRemoved += value;
            remove => _OnJumperRemoved -= value;
        }

        private Action<IExternallyUpdateable> _OnJumperAdded;
        private Action<IExternallyUpdateable> _OnJumperRemoved;

        /// <summary>
        /// Keyed by the network view ID of the jumper's space object. The reader looks jumpers up
        /// by the same ID, which is the same on every client.
        /// </summary>
        public readonly Dictionary<int, IExternallyUpdateable> _npcJumpers = new();

        public static NpcImpulseManager Instance { get; set; }

        public IEnumerable<IExternallyUpdateable> Jumpers => _npcJumpers.Values;

        /// <summary>
        /// Holds the cleanup-event subscription made in Awake so that OnDestroy can release it.
        /// </summary>
        public readonly AutoUnsubscribeCollection _listeners = new();

        /// <summary>
        /// The first manager claims Instance; a later one logs an error and destroys only its own
        /// component, so it never subscribes to the cleanup event.
        /// </summary>
        public void Awake()
        {
            if (Instance != null)
            {
                Debug.LogError($"More than one {nameof(NpcImpulseManager)}!");
                DestroyImmediate(this);
                return;
            }

            Instance = this;

            _listeners.Subscribe(EventSystem.Instance.EventCleanUpNPCs, CleanUpJumpersNotInActiveSector);
        }

        public void OnDestroy()
        {
            _listeners.Unsubscribe();
        }

        public void FixedUpdate()
        {
            Profiler.BeginSample($"{nameof(NpcImpulseManager)}<{nameof(FixedUpdate)}>");

            // Enumerates the dictionary directly, so a jumper's Update must not register or
            // unregister jumpers during this loop, or the enumeration throws.
            foreach (var jumper in Jumpers)
            {
                // Registered jumpers must be NpcImpulseJumper, because the cast result is
                // dereferenced without a null check.
                var rigidbody = (jumper as NpcImpulseJumper).Rigidbody;

                Debug.Draw.Ray(
                    rigidbody.position,
                    rigidbody.velocity,
                    color: CGC.MMO
                );

                jumper.Update();
            }

            Profiler.EndSample();
        }

        public void RegisterJumper(IExternallyUpdateable npcImpulseJumper)
        {
            // TryAdd ignores a jumper that is already registered, so JumperAdded fires only once
            // per view.
            if (_npcJumpers.TryAdd(npcImpulseJumper.SpaceObject.GetViewID(), npcImpulseJumper))
            {
                _OnJumperAdded?.Invoke(npcImpulseJumper);

                Debug.Log($"{nameof(NpcImpulseManager)}.RegisterJumper: [{npcImpulseJumper.Controller.transform.GetPath()}]".ForOverload(npcImpulseJumper.SpaceObject.Root.GetInstanceID()).ToGreenText());
            }
        }

        public void UnregisterJumper(IExternallyUpdateable npcImpulseJumper)
        {
            // Removal is by view ID, so unregistering a jumper that is not present does nothing
            // and raises no event.
            if (_npcJumpers.Remove(npcImpulseJumper.SpaceObject.GetViewID()))
            {
                _OnJumperRemoved?.Invoke(npcImpulseJumper);

                Debug.Log($"{nameof(NpcImpulseManager)}.UnregisterJumper: [{npcImpulseJumper.Controller.transform.GetPath()}]".ForOverload(npcImpulseJumper.SpaceObject.Root.GetInstanceID()).ToRedText());
            }
        }

        void IPunObservable.OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            // The owner writes, everyone else reads.
            Assert.IsTrue(photonView.IsMine == stream.IsWriting, $"Can't write when not owner, and can't read when owner! {photonView.IsMine} ^ {stream.IsWriting}");

            if (stream.IsWriting)
            {
                Assert.IsTrue(photonView.IsMine);

                FlushToNext(stream);
            }
            else if (stream.IsReading)
            {
                Assert.IsFalse(photonView.IsMine);

                var pSnapshot = new NetworkSnapshot
                {
                    ServerSentTime = info.SentServerTime,
                    ServerReceivingTime = SceneRoutineRunner.Instance._client.CurrentServerTime,
                    ClientReceivingTime = Time.time,
                    SimulationFactor = net.Instance._transportSimulator.network_snapshot,
                };

                // Latency is the server time at receipt minus the server time at send, clamped at
                // zero; for example, sent at 100.20 and received at 100.35 gives 0.15, while clock
                // skew that makes it negative gives 0.
                var offset = System.Math.Max(0, pSnapshot.ServerReceivingTime - pSnapshot.ServerSentTime);

                var received = 0;

                // The stream is a flat run of records, each a view ID followed by the values
                // SerializeJumper sends, so reading must follow that same order.
                while (stream.HasNext())
                {
                    Debug.Log($"Receiving {nameof(NpcImpulseJumper)}.{nameof(IPunObservable.OnPhotonSerializeView)}...".ToYellowText()
                        .ForOverload(((ViewID)info.photonView.ViewID)));

                    var jumperID = stream.ReceiveNext() as int?;

                    // The sender's view ID must already be registered on this client, otherwise
                    // the dictionary lookup throws.
                    var jumper = _npcJumpers[(int) jumperID];

                    NpcImpulseJumper.DeserializeJumper(
                        stream,
                        offset,
                        pSnapshot.SimulationFactor,
                        jumper as NpcImpulseJumper
                    );

                    received++;
                }

                Debug.Log($"{nameof(received)}: {received}");
            }
        }

        public void FlushToNext(PhotonStream stream)
        {
            // Nearest jumpers to the torpedo bay come first, with ties broken by star-system
            // distance; the query runs lazily when the loop below starts.
            var jumpers = _npcJumpers.Values
                .Select(npcImpulseJumper => npcImpulseJumper as NpcImpulseJumper)
                .OrderBy(o => net.Instance.DistanceFromClientShipTorpedoBay(o.Root.position))
                .ThenBy(o => o.SpaceObject.StarSystemPosition.Distance);

            var serialized = 0;
            var reached = true;

            var results = new List<int>();
            foreach (var jumper in jumpers)
            {
                var jumperViewId = jumper.SpaceObject.GetViewID();

                var distanceFromMaster = net.Instance.DistanceFromClientShipTorpedoBay(jumper.Root.position);

                // An untargeted jumper beyond the static limit is skipped unless its distance is
                // an exact multiple of 5; for example, 123.4 leaves remainder 3.4 and is skipped.
                if (!jumper.SpaceObject.IsTargetAcquired &&
                    distanceFromMaster > net.Instance._maxStaticEnemyNetworkDistance &&
                    distanceFromMaster % 5 > 0)
                {
                    results.Add(0);
                    continue;
                }

                var result = 1;

                // Beyond the maximum enemy network distance nothing is sent, whatever the target
                // state.
                if (net.Instance.DistanceFromClientShipTorpedoBay(jumper.Root.position) > net.Instance._maxEnemyNetworkDistance)
                {
                    result = 0;
                }
                else
                {
                    // Because && binds tighter than ||, a targeted jumper at or beyond the static
                    // limit is always sent, and any other in range is sent on even steps of the
                    // counter.
                    result = jumper.SpaceObject.IsTargetAcquired && distanceFromMaster >= net.Instance._maxStaticEnemyNetworkDistance || sceneRouteRunnerFixedTimestep % 2 == 0
                        ? 1
                        : 0;

                    // Within 40 units the rate is cut further to every fourth step; for example,
                    // counter 6 passes the even test but fails 6 % 4, while counter 8 is sent.
                    if (result > 0 && distanceFromMaster <= 40f)
                    {
                        result = sceneRouteRunnerFixedTimestep % 4 == 0
                            ? 1
                            : 0;
                    }
                }

                if (result > 0)
                {
                    // The view ID precedes the state so that the reader can find the matching
                    // jumper.
                    stream.SendNext(jumperViewId);
                    SerializeJumper(stream, jumper);

                    Debug.Log($"Sending {nameof(NpcImpulseJumper)}.{nameof(IPunObservable.OnPhotonSerializeView)}[{serialized}]...".ToYellowText()
                        .ForOverload(((ViewID) photonView.ViewID)));

                    serialized += result;

                    reached = false;
                }

                results.Add(result);
            }

            // Stays true when no jumper was written during this pass, including when none are
            // registered.
            if (reached)
            {
                Debug.LogError(nameof(reached));
            }

            // Logs the 0 or 1 decision made for each jumper, grouped with counts.
            Debug.Log($"{nameof(results)} == {results.GroupedFormat(count: true)}");
        }

        public void FlushFullNewEnemyData(PhotonStream stream)
        {
            var jumpers = _npcJumpers.Values
                .Select(npcImpulseJumper => npcImpulseJumper as NpcImpulseJumper)
                .OrderBy(o => net.Instance.DistanceFromClientShipTorpedoBay(o.Root.position))
                .ThenBy(o => o.SpaceObject.StarSystemPosition.Distance);

            var serialized = 0;

            foreach (var jumper in jumpers)
            {
                // Keys whose serialized flag is false are those not yet sent in full; a jumper
                // with none of them is skipped.
                var unserializedKeys = jumper.SpaceObject.WhereIsSerialized()
                    .Where(kvp => kvp.Value == false)
                    .Select(kvp => kvp.Key);

                if (!unserializedKeys.Any())
                {
                    continue;
                }

                stream.SendNext(jumper.SpaceObject.GetViewID());
                SerializeJumper(stream, jumper);

                // Marking the keys after writing means a jumper is sent in full only once until
                // its flags are reset elsewhere.
                foreach (var property in unserializedKeys)
                {
                    jumper.SpaceObject.MarkSerialized(property);
                }

                // Caps jumpers written per call; for example, with a limit of 3 the loop stops
                // after the third jumper written.
                if (++serialized >= net.Instance._maxNewEnemyDataPerSerialize)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Writes position, velocity and rotation in that order; the reading side depends on this
        /// order.
        /// </summary>
        public static void SerializeJumper(PhotonStream stream, NpcImpulseJumper jumper)
        {
            stream.SendNext(jumper.Rigidbody.position);
            stream.SendNext(jumper.Rigidbody.velocity);
            stream.SendNext(jumper.Rigidbody.rotation);
        }

        public void CleanUpJumpersNotInActiveSector()
        {
            // The snapshot taken by ToList lets UnregisterJumper remove entries from the
            // dictionary while this loop runs.
            foreach (var jumper in Jumpers.ToList())
            {
                if (SectorSystem.SectorIdAt(jumper.Root.position) != GameSpaceManager.Instance.ActiveSectorId)
                {
                    UnregisterJumper(jumper);
                }
            }
        }
    }
}
