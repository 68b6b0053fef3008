/*
 * Status event for the thruster boosters, chosen by triggerCondition. AllReady fires after a state
 * change leaves every booster Ready, and AllDepleted fires when no booster is Ready. For
 * AllDepleted, the check is also hooked onto the lockout controller's OnDepleted once a boost has
 * been triggered.
 */
using Gameplay;
using SYSALIN.Client;
using SYSALIN.Ship.Modules;
using SYSALIN.Network;
using UnityEngine;

namespace SYSALIN.Ship.Status
{
    public class ThrusterBoosterEvent : AbstractShipStatusEvent
    {
        public enum TriggerCondition
        {
            AllDepleted,
            AllReady,
        }
        
        [SerializeField]
        public TriggerCondition triggerCondition;

        public ThrusterBoosterController _controller;
        
        public override void Setup(ModelEventBus mb, ViewEventBus vb)
        {
            _listeners.Subscribe<ThrusterBoosterState>(mb, $"{nameof(ThrusterBoosterController)}.State", OnStateChanged);
            _listeners.Subscribe<float>(mb, $"{nameof(ThrusterBoosterController)}.OnBoosterTriggered", OnBoosterTriggered);
        }

        public void OnStateChanged(ThrusterBoosterState state)
        {
            // For AllDepleted, the check itself fires the event, so the explicit Fire below covers
            // AllReady only.
            bool checkCondition = triggerCondition == TriggerCondition.AllReady ? CheckAllReadyCondition() : CheckAllDepletedCondition();

            if (checkCondition && triggerCondition == TriggerCondition.AllReady)
            {
                shipStatusNotificationController.Fire(this);
            }
        }

        public void OnBoosterTriggered(float duration)
        {
            if (triggerCondition == TriggerCondition.AllDepleted)
            {
                var controller = _controller;
                var _lockoutController = controller._lockoutController;
                // Remove-then-add keeps repeated boosts from stacking the handler.
                _lockoutController.OnDepleted -= CheckAllDepletedCondition;
                _lockoutController.OnDepleted += CheckAllDepletedCondition;
            }
        }

        /// <summary>
        /// Fires as a side effect and returns true when no booster is Ready, including when the
        /// list is empty.
        /// </summary>
        public bool CheckAllDepletedCondition()
        {
            var control = _controller;
            
            bool anyThrusterReady = false;

            foreach (var controller in control._thrusterBoosters)
            {
                if (controller.State == ThrusterBoosterState.Ready)
                {
                    anyThrusterReady = true;
                    break;
                }
            }

            if (anyThrusterReady == false)
            {
                shipStatusNotificationController.Fire(this);
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// True when every booster is Ready, and also for an empty list.
        /// </summary>
        public bool CheckAllReadyCondition()
        {
            var control = _controller;
            bool anyThrusterReady = false;

            foreach (var controller in control._thrusterBoosters)
            {
                if (controller.State != ThrusterBoosterState.Ready)
                {
                    anyThrusterReady = true;
                    break;
                }
            }

            return anyThrusterReady == false;
        }
    }
}
