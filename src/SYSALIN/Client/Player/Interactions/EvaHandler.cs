/*
 * Runs the host-side checks for a player away from the ship. These cover an oxygen alarm timed
 * against the distance back, periodic damage during a void jump, and boundary damage that starts a
 * kill coroutine once the player drifts past the ship's active radius. FixedUpdateEva drives these
 * each step and tracks the on-ship flag read by VoidJumpStarting. Alarms are FMOD event instances
 * created in Initialize and stopped and released through StopAlarm. A single coroutine handle on
 * the local player keeps kill routines from running in parallel.
 */
using SYSALIN.Game;
using SYSALIN.Network;
using FMOD.Studio;
using FMODUnity;
using UnityEngine;
using UnityEngine.Playables;
using SYSALIN.Ship.Object;
using Random = UnityEngine.Random;
using Gameplay.Ship.VoidJump;
using Unity.Mathematics;
using SYSALIN.Space;

namespace SYSALIN.Client.Player.Interactions
{
    public partial class EvaHandler
    {
        public const float OXYGEN_ALARM_THRESHOLD = 0.2f; // alarm to go back to the ship

        public const float MIN_VOID_DAMAGE_INTERVAL = 1.5f;

        public const float MAX_VOID_DAMAGE_INTERVAL = 0.2f;

        public float accumulatedVoidTickrate = 0f;
        /// <summary>
        /// Seconds between void damage ticks: 0.2 next to the ship, rising to 1.5 at
        /// MaxDistanceFromPlayerShip, with the fraction clamped by Mathf.Lerp. At half the maximum
        /// distance it is 0.85. The same value is also passed as the damage amount.
        /// </summary>
        public float VoidDamagePerTick => Mathf.Lerp(MAX_VOID_DAMAGE_INTERVAL, MIN_VOID_DAMAGE_INTERVAL, _localPlayer.DistanceFromPlayerShip / MaxDistanceFromPlayerShip);

        public bool _isRunningKillRoutine = false;
        private bool _lowOxygenSfxPlayed = false;
        public EventInstance _oxygenAlarmLoop;
        public EventInstance _tooFarFromShipAlarmLoop;

        public bool _wasSpaceWalkingWithJetpack = false;

        public bool _localplayerIsOnShip;

        public float MaxDistanceFromPlayerShip 
        {
            get
            {
                // Boundary radius is the active area radius plus the ship's vertical scale plus
                // one, so a radius of 100 and a scale of 2 give 103.
                return _localPlayer.clientShip.ShipGenerationProperties.activeAreaRadius + _localPlayer.clientShip.transform.localScale.y + 1f;
            }
        }

        /// <summary>
        /// Read by UpdateOxygenAlarm as the fixed time the current EVA began.
        /// </summary>
        public float _evaTimeBegin;
        public Collider _repulsionSystemCollider;
        public VoidJumpState lastReceivedVoidJumpState;

        /// <summary>
        /// Creates both alarm instances without starting them and shows the oxygen HUD. It has to
        /// run before the alarm handles are used by StopAlarm or UpdateOxygenAlarm.
        /// </summary>
        public void Initialize()
        {
            _localplayerIsOnShip = _localPlayer.OnShip;
            _oxygenAlarmLoop = RuntimeManager.CreateInstance(_oxygenAlarmStartSfx);
            _tooFarFromShipAlarmLoop = RuntimeManager.CreateInstance(_tooFarFromShipAlarmStartSfx);

            _localPlayer._hudReference.ReferenceHUD.OxygenMeter.Initialize();
            _localPlayer._hudReference.OxygenCanvasParent.enabled = true;
        }

        public void Dispose()
        {
            StopAlarm(ref _oxygenAlarmLoop);
            StopAlarm(ref _tooFarFromShipAlarmLoop);
        }

        public void OnPlayerShipVoidJumpStateChanged(PlayerControlledShip playerShip, VoidJumpState jumpState, VoidJumpState a)
        {
            // Only Engaging and Arriving have a sound; any other kind, or a null state, passes
            // null to PlaySFXOneShot.
            SFX sFX = jumpState?.StateKind switch
            {
                VoidJumpStateKind.Engaging => _enterVoidSFX,
                VoidJumpStateKind.Arriving => _exitVoidSFX,
                _ => null,
            };

            _localPlayer.PlaySFXOneShot(sFX, _localPlayer._hudReference.transform.position);
        }

        public void FixedUpdateEva()
        {
            if (_localPlayer.IsHost is false)
            {
                return;
            }

            UpdateOxygenAlarm();
            UpdateDamageIfVoidJumpEntered();

            // Past the boundary the player loses 0.05 every fixed step. The kill coroutine starts
            // only when the player is off the ship and none is running.
            if (_localPlayer.DistanceFromPlayerShip > MaxDistanceFromPlayerShip)
            {
                DamagePlayer();

                if (_localPlayer.OnShip is false)
                    if (_killRoutine is null) _killRoutine = _localPlayer.StartCoroutine(KillRoutine());

                if (_localplayerIsOnShip)
                {
                    _localplayerIsOnShip = false;
                }
            }
            else if (_localPlayer.DistanceFromPlayerShip < 0.05f)
            {
                // Being within 0.05 of the ship counts as back aboard: the kill routine ends and
                // the distance alarm stops. Distances between 0.05 and the boundary change
                // nothing.
                EndKillRoutine();
                // keyOff lets the event move past its sustain point before StopAlarm fades it out
                // and releases it.
                _tooFarFromShipAlarmLoop.keyOff();

                StopAlarm(ref _tooFarFromShipAlarmLoop);

                if (_localplayerIsOnShip is false)
                {
                    _localplayerIsOnShip = true;
                }
            }
        }

        public void OnEnterShip()
        {
            _localPlayer._hudReference.ReferenceHUD.OxygenMeter.Close();
            _localPlayer._hudReference.OxygenCanvasParent.enabled = false;
        }
        public void OnLeaveShip()
        {
            _localPlayer._hudReference.ReferenceHUD.OxygenMeter.Initialize();
            _localPlayer._hudReference.OxygenCanvasParent.enabled = true;
        }

        public void StopAllAlarms()
        {
            StopAlarm(ref _tooFarFromShipAlarmLoop);
            StopAlarm(ref _oxygenAlarmLoop);
            _lowOxygenSfxPlayed = false;

            EndKillRoutine();
        }

        public void UpdateOxygenAlarm()
        {
            float t = _evaTimeBegin;
            float safeoxygenoffset = 3.0f; // time to reach the ship safely in seconds given a ship velocity of 3 m/s

            // The time budget is (distance + 3) / max distance times the default oxygen. With
            // distance 47, max 100 and oxygen 200 the budget is 100, so 120 seconds out gives a
            // ratio of 1.2.
            float totalEvaTimeToReachShip = (((_localPlayer.DistanceFromPlayerShip + safeoxygenoffset) / MaxDistanceFromPlayerShip) * _localPlayer.DefaultUOfTotalOxygen);

            float ratioCompletionOfReturningToShip = (Time.fixedTime - t) / totalEvaTimeToReachShip;

            // The oxygen loop is muted rather than stopped while the player is on the ship.
            _oxygenAlarmLoop.setVolume(_localPlayer.IsOnShip ? 0f : 1f);
            if (AlarmIsPlaying(_oxygenAlarmLoop))
            {
                // While the loop plays, oxygen at or below 20% plays the low-oxygen one-shot once,
                // guarded by the flag. Otherwise the alarm keeps going while the ratio stays above
                // 1, and is stopped with the flag reset once it falls back.
                if (_localPlayer.CurrentUOfTotalOxygen / _localPlayer.DefaultUOfTotalOxygen <= OXYGEN_ALARM_THRESHOLD)
                {
                    if (_lowOxygenSfxPlayed is false)
                        RuntimeManager.PlayOneShotAttached(_localPlayer._loopOxygenAlarmSfx, _localPlayer.gameObject);
                    _lowOxygenSfxPlayed = true;
                    return;
                }

                else if (ratioCompletionOfReturningToShip > 1f) return;
                else { _lowOxygenSfxPlayed = false; StopAlarm(ref _oxygenAlarmLoop); }
            }

            // With the loop idle, a ratio above 1 starts both the oxygen and the distance alarms.
            if(ratioCompletionOfReturningToShip > 1f)
            {
                PlayAlarm(ref _oxygenAlarmLoop, _oxygenAlarmStartSfx);
                PlayAlarm(ref _tooFarFromShipAlarmLoop, _tooFarFromShipAlarmStartSfx);

                return;
            }
        }


        public void UpdateDamageIfVoidJumpEntered()
        {

            if (VoidJumpOnGoing() is false)
            {
                // Leaving the void resets the accumulator, so the next jump starts counting from
                // zero.
                accumulatedVoidTickrate = 0f;
                return;
            }

            // Fixed-step time accumulates until it reaches the interval; with a 0.02 step and a
            // 0.2 interval, damage lands every 10 steps.
            accumulatedVoidTickrate += Time.fixedDeltaTime;
            if (accumulatedVoidTickrate >= VoidDamagePerTick)
            {
                accumulatedVoidTickrate = 0f;
                DamagePlayer(VoidDamagePerTick);
            }
        }

        public void DamagePlayer()
        {
            _localPlayer.PlayerTakeDamage(0.05f);
        }


        public void KillPlayer()
        {
            // Returns without touching the running routine unless the player is still beyond the
            // boundary.
            if (_localPlayer.DistanceFromPlayerShip < MaxDistanceFromPlayerShip)
                return;

            if(_killRoutine is not null)
            _localPlayer.StopCoroutine(_killRoutine);

            _killRoutine = null;

            _localPlayer.OnLifeformStateChanged(_localPlayer,LifeState.Dead, DeathCause.ExitedBoundary);
        }

        public void AbandonKillPlayer()
        {
            // A player already at zero health keeps the routine running.
            if (_localPlayer.CurrentHp <= 0f)
            {
                return;
            }
            EndKillRoutine();
        }


        public void CheckAndKillForUnboardedPlayers(VoidJumpState oldState)
        {
            // Skipped when the room ping is not positive, on non-hosts and for a crewless ship.
            // Players aboard are never targeted.
            if (_localPlayer.masterRoomPing <= 0f)
                return;

            if (_localPlayer.IsHost is false || _localPlayer.clientShip.HasNoCrew)
                return;

            if (_localPlayer.OnShip)
            {
            }
            else
            {
                if (!_localPlayer.IsHost)
                    return;

                // Only a ping that is a positive float starts the kill routine.
                if (_localPlayer.PingInSeconds is float ping && ping > 0f)
                    StartKillRoutine();
            }
        }

        Coroutine _killRoutine = default;

        public void StartKillRoutine()
        {
            // Restarts from the beginning by stopping any running routine first, so at most one
            // exists.
            if(_killRoutine is not null)
            _localPlayer.StopCoroutine(_killRoutine);

            _killRoutine = _localPlayer.StartCoroutine(KillRoutine());
        }

        public void EndKillRoutine()
        {
            // With no routine running this only clears the handle.
            if (_killRoutine is not null)
                _localPlayer.StopCoroutine(_killRoutine);

            _killRoutine = null;
        }


        public static void StartAlarm(ref EventInstance eventInstance, EventReference eventNameReference)
        {
            // Any previous instance is stopped and released before PlayAlarm fills the handle
            // again, and the event then starts positioned at the world origin.
            StopAlarm(ref eventInstance);
            PlayAlarm(ref eventInstance, eventNameReference);

            eventInstance.start();
            eventInstance.set3DAttributes(Vector3.zero.To3DAttributes());
        }

        public static void StopAlarm(ref EventInstance eventInstance)
        {
            // Fades out, then release frees the instance once it has stopped, after which the
            // handle no longer refers to a live event.
            eventInstance.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            eventInstance.release();
        }

        public bool VoidJumpStarting()
        {
            // Only checked while the on-ship flag maintained by FixedUpdateEva is true.
            if (_localplayerIsOnShip)
            {
                var state = _localPlayer.GetVoidJumpState();

                return state?.StateKind is VoidJumpStateKind.Engaging or VoidJumpStateKind.Relocating or
                                        VoidJumpStateKind.FetchSectorState or VoidJumpStateKind.Arriving;
            }

            return false;
        }

        public bool VoidJumpOnGoing()
        {
            // Requires both that the player has transitioned into the current jump state and that
            // its kind is Void, Autopilot or Arriving.
            if (_localPlayer.StateHasTransitionedTo(_localPlayer.GetVoidJumpState()) && _localPlayer.GetVoidJumpState()?.StateKind is VoidJumpStateKind.Void or VoidJumpStateKind.Autopilot or VoidJumpStateKind.Arriving)
                return true;

            return false;
        }
    }
}
