using System.Collections;
using System.Collections.Generic;
using SYSALIN.Client.Player.Interactions;
using UnityEngine;
using UnityEngine.UIElements;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The speed boost as the pilot's HUD follows it: a device that is used up while a booster
    /// fires, then cools down for the fired booster's cooldown; and the HUD visuals registered for
    /// the boost's charge.
    /// </summary>
    public partial class ThrusterBoosterController
    {
        private InteractableObject _speedBoostCtrl;
        private Coroutine _speedBoostCooldown;
        private ThrusterBooster _lastFiredBooster;

        /// <summary>The HUD visuals of the boost's charge, by the side (flag) they were registered for.</summary>
        public readonly Dictionary<bool, VisualElement> _boosterVisuals = new Dictionary<bool, VisualElement>();

        /// <summary>
        /// The speed boost: DEPLETING while a booster fires, ACTIVATING while it cools down
        /// (remaining_cooldown counting down), CLEAR when ready again.
        /// </summary>
        public InteractableObject speed_boost_ctrl
        {
            get
            {
                if (_speedBoostCtrl == null)
                {
                    _speedBoostCtrl = new InteractableObject();
                    OnBoosterFired += OnSpeedBoostFired;
                    onBoosterEnded += OnSpeedBoostEnded;
                }
                return _speedBoostCtrl;
            }
        }

        /// <summary>
        /// Registers the HUD visual that shows the boost's charge for this side (flag), in place
        /// of one registered before.
        /// </summary>
        public void register_charge_ctrl(VisualElement visual, bool flag)
        {
            _boosterVisuals[flag] = visual;
        }

        /// <summary>The HUD visual registered for this side (flag); null when none is.</summary>
        public VisualElement get_booster_visual(bool flag)
        {
            return _boosterVisuals.TryGetValue(flag, out var visual) ? visual : null;
        }

        private void OnSpeedBoostFired()
        {
            _lastFiredBooster = _activeThrusterBooster;
            if (_speedBoostCooldown != null)
            {
                StopCoroutine(_speedBoostCooldown);
                _speedBoostCooldown = null;
            }
            _speedBoostCtrl.remaining_cooldown.Value = 0f;
            _speedBoostCtrl.SetState(InteractableObject.EState.DEPLETING);
        }

        private void OnSpeedBoostEnded()
        {
            var booster = _activeThrusterBooster != null ? _activeThrusterBooster : _lastFiredBooster;
            float seconds = booster != null ? booster.CooldownSeconds.value : 0f;
            _speedBoostCtrl.StartCooldown(seconds);
            if (_speedBoostCooldown != null)
            {
                StopCoroutine(_speedBoostCooldown);
            }
            _speedBoostCooldown = StartCoroutine(SpeedBoostCooldown());
        }

        private IEnumerator SpeedBoostCooldown()
        {
            while (_speedBoostCtrl.State == InteractableObject.EState.ACTIVATING)
            {
                yield return null;
                _speedBoostCtrl.Tick(Time.deltaTime);
            }
            _speedBoostCooldown = null;
        }
    }
}
