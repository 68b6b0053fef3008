/*
 * Base for components that drive an Enhancement from some input and react to its state. Awake
 * finds the Enhancement on this object or a parent. Start optionally finds a PowerDrain and pushes
 * the current state into OnStateChanged, and subclasses register for later changes, which
 * OnDestroy removes.
 */
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using Gameplay.Power;
using Opsive.Shared.Events;
using UnityEngine.UIElements;

namespace Gameplay.Enhancements
{
    public abstract class EnhancementActivator : MonoBehaviour
    {
        [Tooltip("When enabled: Looks for PowerDrain component in parent, and disables enhancement whenever PowerDrain is unpowered")]
        [SerializeField] public bool requiresPower;
    
        public Enhancement _enhancement;
        public PowerDrain _powerDrain;
    
        public abstract void OnStateChanged(EnhancementState state);

        public virtual void Awake()
        {
            _enhancement = GetComponentInParent<Enhancement>();

        }

        public virtual void Start()
        {
            if (requiresPower)
            {
                _powerDrain = GetComponentInParent<PowerDrain>();
            }
            OnStateChanged(_enhancement.CurrentState);
        }

        public void OnDestroy()
        {
            _enhancement.Unregister(this, OnStateChanged, nameof(_enhancement.CurrentState));
            EventHandler.UnregisterEvent<bool>(gameObject, "OnPowerChanged", OnPowerChanged);
        }

        public void OnPowerChanged(bool on)
        {
            // Start runs before SetPowered, so OnStateChanged first receives the state held while
            // unpowered.
            if (on)
                Start();
            _enhancement.SetPowered(on);
        }
    }
}
