using System;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// Watches the boosters of one thruster booster controller and raises OnDepleted whenever a
    /// booster changes state and none of them is left ready: the boosters are locked out until one
    /// charges again.
    /// </summary>
    public class ThrusterBoosterLockoutController
    {
        private readonly ThrusterBoosterController _owner;

        /// <summary>
        /// Raised when no booster is ready any more; each handler answers whether it acted on it.
        /// </summary>
        public event Func<bool> OnDepleted;

        public ThrusterBoosterLockoutController(ThrusterBoosterController owner)
        {
            _owner = owner;
            foreach (ThrusterBooster booster in owner.ThrusterBoosters)
            {
                Watch(booster);
            }
            owner.OnBoosterAdded += Watch;
            owner.OnBoosterRemoved += Unwatch;
        }

        /// <summary>
        /// True when the controller has no booster in the Ready state.
        /// </summary>
        public bool IsDepleted
        {
            get
            {
                foreach (ThrusterBooster booster in _owner.ThrusterBoosters)
                {
                    if (booster != null && booster.State == ThrusterBoosterState.Ready)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        private void Watch(ThrusterBooster booster)
        {
            if (booster != null)
            {
                booster.OnStateChanged -= OnBoosterStateChanged;
                booster.OnStateChanged += OnBoosterStateChanged;
            }
        }

        private void Unwatch(ThrusterBooster booster)
        {
            if (booster != null)
            {
                booster.OnStateChanged -= OnBoosterStateChanged;
            }
        }

        private void OnBoosterStateChanged(ThrusterBoosterState state)
        {
            if (state != ThrusterBoosterState.Ready && IsDepleted)
            {
                OnDepleted?.Invoke();
            }
        }
    }
}
