/*
 * Runs a repeating radiation pulse as a four-state cycle, Pause, Buildup, Damaging, Builddown and
 * back to Pause. Each state is timed from _timer against Time.time. Buildup eases both the
 * published and subscribed Irradiation values from _lastIrradiation toward 1, and Builddown eases
 * them toward 0. Warnings are queued when Buildup starts, when Damaging starts, and near the end
 * of Damaging. Enabling restarts the cycle at Pause, and disabling removes the handler and zeros
 * both values.
 */
using System;
using SYSALIN.Game;
using SYSALIN.Game.Player;
using SYSALIN.Ship.Modules;
using UnityEngine;

namespace SYSALIN.Game.OrbitEffect
{
    public class RadiationPulseOrbitEffect : AbstractOrbitEffect
    {
        [SerializeField] public float pulseDuration;
		[SerializeField] public float pulseBuildup;
		[SerializeField] public float pulsePause;
		[SerializeField] public float pulseBuilddown;
        public float _timer;
        public PulseState _state;
        public float _lastIrradiation;

        public enum PulseState
        {
        	Pause,
        	Buildup,
        	Damaging,
        	Builddown
        };

        public override void OnEnable()
        {
			_timer = UnityEngine.Time.time;
			_state = PulseState.Pause;

			// When there is no ship, it only prints to the console, and the timer and state are
			// still reset.
			if (ClientGame.Current.GameSession.Player.ActiveShip != null && ClientGame.Current.GameSession.Player.ActiveShip.GameObject != null)
				ClientGame.Current.GameSession.Player.ActiveShip.gameObject.AddComponent<OrbitEffectHandler>().TakeEffect(effectType, message);
			else
				Console.WriteLine("No ship!");
        }

        public override void OnDisable()
        {
	        base.OnDisable();
			ClientGame.Current.GameSession.Player.ActiveShip.shipstatusSub.Irradiation.Value = 0;
			ClientGame.Current.GameSession.Player.ActiveShip.shipstatusPub.Irradiation.Value = 0;
		}

        public void Update()
		{
			double newIrradiationValue = 0;
			bool setNewIrradiation = false;
			switch (_state)
			{
				// Pause sets no irradiation, so the values keep whatever Builddown left.
				case PulseState.Pause:
					if (_timer + pulsePause < UnityEngine.Time.time)
					{
						ClientGame.Current.GameSession.WarningManager.AddTriggerToWarnings("RadiationEffectWarning0");
						_timer = UnityEngine.Time.time;
						_state = PulseState.Buildup;
					}
					break;
				case PulseState.Buildup:
					// Starting from 0 with a buildup of 4, at 2 seconds the value is 0 + 1 × 0.5 =
					// 0.5. Starting from 0.2, it is 0.2 + 0.8 × 0.5 = 0.6.
					newIrradiationValue = _lastIrradiation + (1 - _lastIrradiation) * Mathf.Clamp01((UnityEngine.Time.time - _timer) / pulseBuildup);
					setNewIrradiation = true;
					if (_timer + pulseBuildup < UnityEngine.Time.time)
					{
						// On the transition frame the clamp is 1, so the stored value is exactly 1
						// here, and exactly 0 after Builddown.
						_lastIrradiation = (float)newIrradiationValue;
						ClientGame.Current.GameSession.WarningManager.AddTriggerToWarnings("RadiationEffectWarning1");
						_timer = UnityEngine.Time.time;
						_state = PulseState.Damaging;
					}
					break;
				case PulseState.Damaging:
					if (_timer + pulseDuration < UnityEngine.Time.time)
					{
						_timer = UnityEngine.Time.time;
						_state = PulseState.Builddown;
					}
					// This adds a warning every frame during the last 10 seconds of the pulse,
					// from 20 seconds on when the duration is 30.
					if (_timer + pulseDuration - 10 < UnityEngine.Time.time)
						ClientGame.Current.GameSession.WarningManager.AddTriggerToWarnings("RadiationEffectWarning2");
					break;
				case PulseState.Builddown:
					// With a builddown of 4 starting from 1, at 1 second the value is 1 − 0.25 =
					// 0.75.
					newIrradiationValue = _lastIrradiation - _lastIrradiation * Mathf.Clamp01((UnityEngine.Time.time - _timer) / pulseBuilddown);
					setNewIrradiation = true;
					if (_timer + pulseBuilddown < UnityEngine.Time.time)
					{
						_lastIrradiation = (float)newIrradiationValue;
						_timer = UnityEngine.Time.time;
						_state = PulseState.Pause;
					}
					break;
			}

			if (setNewIrradiation)
			{
				ClientGame.Current.GameSession.Player.ActiveShip.shipstatusPub.Irradiation.Value = newIrradiationValue;
				ClientGame.Current.GameSession.Player.ActiveShip.shipstatusSub.Irradiation.Value = newIrradiationValue;
			}
		}
    }
}
