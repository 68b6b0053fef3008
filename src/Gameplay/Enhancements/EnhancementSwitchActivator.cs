/*
 * Switch-based activator that registers its state handler on the Enhancement in Awake, straight
 * after the base Awake has found it, so the base OnDestroy has a subscription to remove.
 */
using SYSALIN.Client.Ship.Interactions;
using UnityEngine;

namespace Gameplay.Enhancements
{
    [RequireComponent(typeof(Enhancement))]
    public class EnhancementSwitchActivator : EnhancementActivator
    {
        [SerializeField] SwitchClicker switchClicker;

        public override void Awake()
        {
            base.Awake();
            _enhancement.Register(this, OnStateChanged, nameof(_enhancement.CurrentState));
        }
        
        public override void OnStateChanged(EnhancementState state)
        {
        }

        public void OnSwitchClicked()
        {
        }
    }
}
