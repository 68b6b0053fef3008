/*
 * Connects an Enhancement to a CrypticCore puzzle and its clicker. A click while Inactive resets
 * the puzzle and moves the enhancement through Failed back to Inactive. A puzzle success requests
 * Active, graded by the longest streak of correct answers, and a failure requests Failed while the
 * puzzle is still enabled. State changes flow the other way too, enabling the puzzle and calling
 * its Fail or Success to match.
 */
using SYSALIN.Client.Ship.Interactions;
using FMODUnity;
using Opsive.Shared.Events;
using UnityEngine;
using UnityEngine.Events;
using Sirenix.OdinInspector;
using Debug = UnityEngine.Debug;

namespace Gameplay.Enhancements
{
    [RequireComponent(typeof(Enhancement))]
    public class EnhancementCrypticActivator : EnhancementActivator
    {
        [SerializeField] CrypticCore cryptic;
        [SerializeField] ClickerInteractable crypticClicker;

        [SerializeField] UnityEvent OnCrypticStarted;
        [SerializeField] UnityEvent OnCrypticEnded;

        public override void Awake()
        {
            base.Awake();
        }

        public void OnEnable()
        {
            // With no Enhancement found in Awake, none of the subscriptions are made, and
            // OnDisable skips their removal the same way.
            if (_enhancement == null)
                return;
            _enhancement.Register(this, OnStateChanged, nameof(_enhancement.CurrentState));
            EventHandler.RegisterEvent<bool>(gameObject, "OnPowerChanged", OnPowerChanged);
            cryptic.OnFail += OnCrypticFail;
            cryptic.OnSuccess += OnCrypticSuccess;
            crypticClicker.OnClicked += OnClicked;
        }

        public void OnDisable()
        {
            if (_enhancement == null)
                return;
            _enhancement.Unregister(this, OnStateChanged, nameof(_enhancement.CurrentState));
            EventHandler.UnregisterEvent<bool>(gameObject, "OnPowerChanged", OnPowerChanged);
            cryptic.OnFail -= OnCrypticFail;
            cryptic.OnSuccess -= OnCrypticSuccess;
            crypticClicker.OnClicked -= OnClicked;
        }

        public override void OnStateChanged(EnhancementState state)
        
        {
            
            Debug.Log("On State Changed Success not yet");
            // The puzzle is enabled for every state except those carrying Inactive or Cooldown.
            // Power loss sets Inactive too, so an unpowered enhancement also disables the puzzle.
            cryptic.Enabled = !state.HasFlag(EnhancementState.Inactive) &&
                              !state.HasFlag(EnhancementState.Cooldown);

            if (state.HasFlag(EnhancementState.Failed) || state.HasFlag(EnhancementState.Cooldown))
            {
                cryptic.Fail();
            }
            else if (state.HasFlag(EnhancementState.Active))
            {
                Debug.Log("CrypticControl Called Success");
                cryptic.Success();
            }
        }

        public void OnCrypticFail(CrypticCore obj)
        {
            Debug.Log("Cryptic Failed");
            OnCrypticEnded.Invoke();
            // If a state change has already disabled the puzzle, its failure only ends the session
            // and requests nothing.
            if (cryptic.Enabled)
            {
                _enhancement.RequestStateChange(EnhancementState.Failed, 0f);
            }
        }

        public void OnCrypticSuccess(CrypticCore obj)
        {
            Debug.Log("Cryptic Sucess WRK");
            OnCrypticEnded.Invoke();
            // InverseLerp clamps to the range 0 to 1. With minFailureTime 2, maxFailureTime 6 and
            // a streak of 4 the grade is 0.5; streaks of 2 or less give 0, and 6 or more give 1.
            var multiplier = Mathf.InverseLerp(cryptic.minFailureTime, cryptic.maxFailureTime,
                cryptic.LongestSuccessiveCorrects);
            _enhancement.RequestStateChange(EnhancementState.Active, multiplier);
        }
        
        public void OnClicked()
        {
            Debug.Log("CLicked Cryptic");
            if (_enhancement.CurrentState.Value.HasFlag(EnhancementState.Inactive))
            {
                OnCrypticStarted.Invoke();
                cryptic.Reset();
                // SetState takes no ownership and sends no telemetry. The request that follows
                // does both, records the move to Inactive, and restarts the activation timer.
                _enhancement.SetState(EnhancementState.Failed, 0f,1f);
                _enhancement.RequestStateChange(EnhancementState.Inactive, 0f);
            }
            else if(_enhancement.CurrentState.Value.HasFlag(EnhancementState.Failed))
            {
                cryptic.Reset();
            }
        }
    }
}
