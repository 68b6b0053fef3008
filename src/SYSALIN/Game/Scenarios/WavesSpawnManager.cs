/*
 * Runs wave collections at runtime. One WaveCollectionState per collection, created on first
 * lookup, holds the next wave index, the auto-progress flag and the last spawn time.
 * ProgressToNextWave spawns the wave at that index into the current sector through SpawnWave and
 * SpawnUtils, records each spawned craft in two lookups, tags it with a WaveAssociation and raises
 * WaveSpawned. The sector's SectorOrbitObjectAdded event calls OnSectorSpaceObjectAdded, which
 * drops a wave's tracking and raises WaveArrived. On the master client, Update advances
 * auto-progressing collections once the wait has passed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Game.Scenarios;
using SYSALIN.Game.Scenarios.Actions;
using SYSALIN.Space;
using Photon.Pun;
using Photon.Realtime;
using ResourceAssets;
using SYSALIN.Network;
using SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping;

namespace SYSALIN.Game.Scenarios
{
    public class WavesSpawnManager : MonoBehaviourPun, IPunObservable
    {
        /// <summary>
        /// Set in Awake and cleared in OnDestroy; WaveCollectionData checks it for null before each
        /// use.
        /// </summary>
        public static WavesSpawnManager Instance
        {
            get { return _instance; }
            set { _instance = value; }
        }

        /// <summary>
        /// Backing delegates for the two events; subscribers receive the collection and the wave
        /// index.
        /// </summary>
        private Action<WaveCollectionData, int> _waveSpawned;
        private Action<WaveCollectionData, int> _waveArrived;

        public event Action<WaveCollectionData, int> WaveSpawned
        {
            add => _waveSpawned += value;
            remove => _waveSpawned -= value;
        }
        public event Action<WaveCollectionData, int> WaveArrived
        {
            add => _waveArrived += value;
            remove => _waveArrived -= value;
        }

        public readonly AutoUnsubscribeCollection _listeners = new();

        /// <summary>
        /// One entry per collection, appended by GetState and not removed anywhere here.
        /// </summary>
        public readonly List<WaveCollectionState> _waveStates = new();

        // Store a record of all active wave IDs and their current status.
        public readonly Dictionary<WaveInfo, List<SpaceCraft>> _waveInfoToShips = new();

        // Store inverse lookup of all active ships and the wave IDs they came from.
        public readonly Dictionary<SpaceCraft, WaveInfo> _shipToWaveInfo = new();

        public static WavesSpawnManager _instance;

        public void Awake()
        {
            Instance = this;
        }

        public void OnDestroy()
        {
            Instance = null;
        }

        // Run updates on the server.
        public void Update()
        {
            // Only the master client advances waves by time.
            if (!PhotonNetwork.IsMasterClient) { return; }

            foreach (var state in _waveStates)
            {
                if (!state.autoProgress) { continue; }

                // Finished or stopped collections are skipped, which also keeps
                // CurrentWaveDurationMs from indexing past the wave list.
                if (state.currentWaveIdx >= state.waveCollectionData.waves.Count) { continue; }

                // Compares milliseconds. The wait uses the duration of the wave at currentWaveIdx,
                // which after a spawn is the next wave. For a wave spawned at 5 s with a next-wave
                // duration of 30 s, the next wave spawns on the first frame after Time.time passes
                // 35 s.
                if (Time.time * WaveCollectionState.SECONDS_TO_MS <= state.currentWaveTimestamp + state.CurrentWaveDurationMs) { continue; }

                ProgressToNextWave(state);
            }
        }

        public void StartWaves(WaveCollectionData data)
        {
            var state = GetState(data);

            // Resetting the index makes the first wave spawn immediately; ships from earlier waves
            // stay tracked.
            state.currentWaveIdx = 0;
            ProgressToNextWave(state);
        }

        public void StopWaves(WaveCollectionData data)
        {
            var state = GetState(data);
            // Setting the index to the wave count makes Update and ProgressToNextWave treat the
            // collection as finished; ships already spawned stay tracked.
            state.currentWaveIdx = data.waves.Count;
        }

        public void ProgressToNextWave(WaveCollectionData data)
        {
            var state = GetState(data);
            ProgressToNextWave(state);
        }

        public void ToggleAutoProgress(WaveCollectionData data, bool autoProgress)
        {
            var state = GetState(data);
            state.autoProgress = autoProgress;
        }

        /// <summary>
        /// Spawns the wave at currentWaveIdx, then advances the index and stamps the time; once the
        /// last wave has spawned, further calls do nothing.
        /// </summary>
        public void ProgressToNextWave(WaveCollectionState state)
        {
            // If all waves are done, nothing to do.
            if (state.currentWaveIdx >= state.waveCollectionData.waves.Count) { return; }

            // Try to progress to next wave
            var wave = state.waveCollectionData.waves[state.currentWaveIdx];

            // Then spawn new wave
            var sector = GameSessionSectorManager.Instance.CurrentSector;
            var spawnHandle = new SpawnHandle(sector, DistributionSettings.Default, null);
            if (sector != null)
            {
                // Removing before adding leaves exactly one subscription of this handler per
                // sector, however many waves spawn there.
                sector.SectorOrbitObjectAdded -= OnSectorSpaceObjectAdded;
                sector.SectorOrbitObjectAdded += OnSectorSpaceObjectAdded;
            }
            var spawnedShips = SpawnWave(wave, spawnHandle);
            wave.RecordSpawns(sector, spawnedShips);

            // A new WaveInfo is created per spawn. WaveInfo does not override Equals, so both
            // dictionaries match it by reference, and each spawn gets its own key even for a
            // repeated index.
            var waveInfo = new WaveInfo()
            {
                wavesDataGuid = state.waveCollectionData.assetGuid,
                waveIndex = state.currentWaveIdx
            };

            _waveInfoToShips.Add(waveInfo, spawnedShips);
            foreach (var ship in spawnedShips)
            {
                _shipToWaveInfo.Add(ship, waveInfo);
                // The WaveAssociation stays on the ship's GameObject and records the collection
                // and index independently of the tracking dictionaries.
                var association = ship.gameObject.AddComponent<WaveAssociation>();
                association.waveCollectionData = state.waveCollectionData;
                association.waveIndex = state.currentWaveIdx;
            }

            _waveSpawned?.Invoke(state.waveCollectionData, state.currentWaveIdx);

            // Incremented only after WaveSpawned fires, so listeners receive the index of the wave
            // just spawned.
            state.currentWaveIdx++;
            state.currentWaveTimestamp = (int) (Time.time * WaveCollectionState.SECONDS_TO_MS);
        }

        /// <summary>
        /// Collects the craft from each SpawnReference's setup, then applies arrival. Jump gives
        /// every unit a jump-in toward the handle. Other modes run PositionsFinder, then set each
        /// unit to the wave's configured position plus the chosen config's position, with the
        /// rotations multiplied, so every unit gets the same pose.
        /// </summary>
        public List<SpaceCraft> SpawnWave(WaveCollectionData.Wave wave, SpawnHandle spawnHandle)
        {
            var spawnedUnits = new List<SpaceCraft>();

            foreach (var spawnReference in wave.spawnReferences)
            {
                var spawnSetup = spawnReference.GetSpawnSetup();
                var spawns = SpawnUtils.Spawn(spawnSetup, spawnHandle);
                // A wave may also drop objects that are no craft (crates); only its craft are its units.
                spawnedUnits.AddRange(spawns.OfType<SpaceCraft>());
            }

            if (wave.config.arrivalPositioning == ArrivalPositioning.Jump)
            {
                SpawnUtils.SetJumpIn(spawnedUnits.Cast<OrbitObject>().ToList(), spawnHandle);
            }
            else
            {
                // RandomlyInSector uses a fresh default PositioningConfig; the other modes use the
                // wave's configured one.
                PositioningConfig positioningConfig = wave.config.arrivalPositioning == ArrivalPositioning.RandomlyInSector ? new() : wave.config.positioningConfig;
                PositionsFinder.CalculateSpawnsPositions(spawnedUnits, positioningConfig);

                foreach (var spawnedUnit in spawnedUnits)
                {
                    spawnedUnit.BodyWrapper.SetPosition(wave.config.positioningConfig.position + positioningConfig.position);
                    spawnedUnit.BodyWrapper.SetRotation(wave.config.positioningConfig.rotation * positioningConfig.rotation);
                }
            }

            return spawnedUnits;
        }

        /// <summary>
        /// Looks up the state by collection instance. A missing state is created with index 0 and
        /// auto-progress off, then kept, so even a read such as CurrentProgress registers the
        /// collection.
        /// </summary>
        public WaveCollectionState GetState(WaveCollectionData waveCollectionData)
        {
            WaveCollectionState state;
            var idx = _waveStates.FindIndex(i => i.waveCollectionData == waveCollectionData);
            if (idx == -1)
            {
                state = new WaveCollectionState(waveCollectionData);
                _waveStates.Add(state);
            }
            else
            {
                state = _waveStates[idx];
            }

            return state;
        }

        // Keep the wave data alive for as long as there are unguarded ships from the corresponding wave.
        public void OnSectorSpaceObjectAdded(GameSessionSector sector, OrbitObject obj)
        {
            // Only craft recorded by ProgressToNextWave are handled; every other added object is
            // ignored.
            if (obj is not SpaceCraft ship) return;
            if (!_shipToWaveInfo.ContainsKey(ship)) return;

            var waveInfo = _shipToWaveInfo[ship];

            // Check if the ship crosses a sector border.
            var sectors = ship.CurrentSectorsList;
            // A ship listed in a single sector ends its wave at once: all of the wave's ships are
            // untracked and WaveArrived is raised. The collection is resolved through its GUID,
            // giving null if that no longer resolves to a WaveCollectionData.
            if (sectors.Count == 1)
            {
                _shipToWaveInfo.Remove(ship);
                StopTrackingWave(waveInfo);
                _waveInfoToShips.Remove(waveInfo);
                _waveArrived?.Invoke(waveInfo.WaveCollectionData, waveInfo.waveIndex);
                return;
            }

            // Check to see if all ships have reached border.
            _waveInfoToShips[waveInfo].Remove(ship);
            // The ship was taken out of its wave list just above. If that leaves the list empty,
            // All returns true, and the wave stays tracked without an event.
            var waveShips = _waveInfoToShips[waveInfo];

            // Any remaining ship listed in a single sector ends tracking for the whole wave and
            // raises WaveArrived.
            if (!AllShipsAtBorder(waveShips))
            {
                foreach (var waveShip in waveShips)
                {
                    _shipToWaveInfo.Remove(waveShip);
                }

                StopTrackingWave(waveInfo);
                _waveInfoToShips.Remove(waveInfo);
                _waveArrived?.Invoke(waveInfo.WaveCollectionData, waveInfo.waveIndex);
            }

            static bool AllShipsAtBorder(List<SpaceCraft> waveShips)
            {
                return waveShips.All(waveShip => waveShip.CurrentSectorsList.Count > 1);
            }
        }

        private void StopTrackingWave(WaveInfo waveInfo)
        {
            // The keys are copied into a list first, because removing from a dictionary while
            // enumerating it throws.
            var trackedShips = _shipToWaveInfo.Where(pair => pair.Value.Equals(waveInfo)).Select(pair => pair.Key).ToList();
            foreach (var trackedShip in trackedShips)
            {
                _shipToWaveInfo.Remove(trackedShip);
            }
        }

        /// <summary>
        /// Nothing is written to or read from the Photon stream, so this view sends no wave state
        /// to other clients.
        /// </summary>
        void IPunObservable.OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
        }
    }
}
