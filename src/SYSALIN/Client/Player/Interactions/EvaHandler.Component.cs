using System.Collections;
using System.Collections.Generic;
using FMOD.Studio;
using FMODUnity;
using SYSALIN.Game.Player;
using UnityEngine;

namespace SYSALIN.Client.Player.Interactions
{
    /// <summary>
    /// The local player's space walk: oxygen and distance alarms, void damage while the ship jumps,
    /// and the delayed kill of a player who drifted out of range. Sits beside the LocalPlayer.
    /// </summary>
    public partial class EvaHandler : MonoBehaviour
    {
        /// <summary>
        /// Seconds a player may stay out of range before the kill routine ends them.
        /// </summary>
        public const float KILL_DELAY = 5f;

        [SerializeField]
        public LocalPlayer _localPlayer;

        [SerializeField]
        public EventReference _oxygenAlarmStartSfx;

        [SerializeField]
        public EventReference _tooFarFromShipAlarmStartSfx;

        [SerializeField]
        public SFX _enterVoidSFX;

        [SerializeField]
        public SFX _exitVoidSFX;

        /// <summary>
        /// The abilities currently running through this handler (AttemptAbility without a
        /// StopAbility yet).
        /// </summary>
        public readonly HashSet<int> ActiveAbilities = new HashSet<int>();

        public void Awake()
        {
            if (_localPlayer == null)
            {
                _localPlayer = GetComponent<LocalPlayer>();
            }
        }

        /// <summary>
        /// Whether the player was aboard at the last fixed step.
        /// </summary>
        public bool _wasOnShip;

        public void Start()
        {
            Initialize();
            _wasOnShip = _localPlayer.OnShip;
        }

        public void OnEnable()
        {
            SYSALIN.Space.PlayerControlledShip.OnVoidJumpStateChanged += OnShipVoidJumpStateChanged;
        }

        public void OnDisable()
        {
            SYSALIN.Space.PlayerControlledShip.OnVoidJumpStateChanged -= OnShipVoidJumpStateChanged;
        }

        public void OnDestroy()
        {
            Dispose();
        }

        /// <summary>
        /// The EVA checks run each fixed step while the client has a ship; leaving or boarding the
        /// ship opens or closes the oxygen meter and announces that the player left or entered the
        /// ship's space.
        /// </summary>
        public void FixedUpdate()
        {
            bool onShip = _localPlayer.OnShip;
            if (onShip != _wasOnShip)
            {
                _wasOnShip = onShip;
                if (onShip)
                {
                    OnEnterShip();
                    SYSALIN.Ship.EnvironmentalObjectManager.ObjectEnteredSpace(_localPlayer);
                }
                else
                {
                    OnLeaveShip();
                    SYSALIN.Ship.EnvironmentalObjectManager.ObjectLeftSpace(_localPlayer);
                }
            }

            // EVA is measured from this client's ship: without one there is none to update.
            if (_localPlayer.clientShip != null)
            {
                FixedUpdateEva();
            }
        }

        /// <summary>
        /// The local player hears the jump of its ship: players left outside are checked, and the
        /// void sounds play.
        /// </summary>
        public void OnShipVoidJumpStateChanged(SYSALIN.Space.PlayerControlledShip ship, Gameplay.Ship.VoidJump.VoidJumpState state, Gameplay.Ship.VoidJump.VoidJumpState previous)
        {
            _localPlayer.SetVoidJumpState(state);
            lastReceivedVoidJumpState = state;
            CheckAndKillForUnboardedPlayers(previous);
            OnPlayerShipVoidJumpStateChanged(ship, state, previous);
        }

        public void DamagePlayer(float damage)
        {
            _localPlayer.PlayerTakeDamage(damage);
        }

        /// <summary>
        /// Waits KILL_DELAY seconds, then kills the player if still out of range.
        /// </summary>
        public IEnumerator KillRoutine()
        {
            _isRunningKillRoutine = true;
            yield return new WaitForSeconds(KILL_DELAY);
            _isRunningKillRoutine = false;
            KillPlayer();
        }

        /// <summary>
        /// Starts an ability: the EVA clock begins when the first one starts.
        /// </summary>
        public void AttemptAbility(int ability)
        {
            if (ActiveAbilities.Count == 0)
            {
                _evaTimeBegin = Time.fixedTime;
            }

            ActiveAbilities.Add(ability);
        }

        /// <summary>
        /// Stops an ability; when the last one stops and stopAlarms is set, the alarms and the kill
        /// routine stop as well.
        /// </summary>
        public void StopAbility(int ability, bool stopAlarms)
        {
            ActiveAbilities.Remove(ability);
            if (ActiveAbilities.Count == 0 && stopAlarms)
            {
                StopAllAlarms();
            }
        }

        public static bool AlarmIsPlaying(EventInstance eventInstance)
        {
            if (!eventInstance.isValid())
            {
                return false;
            }

            eventInstance.getPlaybackState(out var state);
            return state == PLAYBACK_STATE.PLAYING || state == PLAYBACK_STATE.STARTING || state == PLAYBACK_STATE.SUSTAINING;
        }

        /// <summary>
        /// Creates the instance if it was released and starts it unless it already plays.
        /// </summary>
        public static void PlayAlarm(ref EventInstance eventInstance, EventReference eventNameReference)
        {
            if (!eventInstance.isValid())
            {
                eventInstance = RuntimeManager.CreateInstance(eventNameReference);
            }

            if (!AlarmIsPlaying(eventInstance))
            {
                eventInstance.start();
            }
        }
    }
}
