/*
 * Shows, on a TextMeshPro label, the seconds left on an Enhancement timer while the enhancement
 * stays in one chosen state. Each change of CurrentState starts the DurationTimer coroutine. That
 * coroutine reads the matching time-left property, writes the rounded-up seconds, waits, and
 * clears the label once the state no longer matches.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;

namespace Gameplay.Enhancements
{
    public partial class DurationTimeDisplayer: MonoBehaviour
    {
        [SerializeField]
        Enhancement enhancement;
        [SerializeField]
        TextMeshPro timer;

        public float _timer;
        
        [SerializeField]
        public float updateInterval;
        [SerializeField]
        EnhancementState stateToShow;

        public void OnEnable()
        {
            if (enhancement == null)
                return;
            enhancement.Register(this, state => StartCoroutine(DurationTimer()), nameof(enhancement.CurrentState));
        }

        public void OnDisable()
        {
            enhancement.Unregister(this, state => StartCoroutine(DurationTimer()), nameof(enhancement.CurrentState));
        }


        /// <summary>
        /// Out of the chosen state: no time left to show.
        /// </summary>
        public void Inactive()
        {
            _timer = 0f;
            if (timer != null)
                timer.text = string.Empty;
        }

        /// <summary>
        /// While the enhancement stays in the chosen state, shows the whole seconds left in it,
        /// every updateInterval seconds.
        /// </summary>
        public IEnumerator DurationTimer()
        {
            // Equality is exact, so a combined value such as Failed plus Inactive ends the loop.
            // The test also runs before the first display, so a change into any other state only
            // clears the label.
            while (enhancement != null && enhancement.State == stateToShow)
            {
                // Negative remainders show as 0, and the ceiling keeps the last partial second
                // visible: 4.2 shows 5 and 0.3 shows 1.
                _timer = Mathf.Max(0f, TimeLeft());
                if (timer != null)
                {
                    timer.text = Mathf.CeilToInt(_timer).ToString();
                }
                // An interval of zero or less would poll every frame, so it falls back to one
                // second.
                yield return new WaitForSeconds(updateInterval > 0f ? updateInterval : 1f);
            }
            Inactive();
        }

        private float TimeLeft()
        {
            switch (stateToShow)
            {
                case EnhancementState.Active:
                    return enhancement.GetActivationTimeLeft;
                case EnhancementState.Cooldown:
                    return enhancement.GetCooldownTimeLeft;
                case EnhancementState.Failed:
                    return enhancement.GetFailureTimeLeft;
                default:
                    // States without a timer of their own show 0.
                    return 0f;
            }
        }

        public void Update()
        {
        }
    }
}
