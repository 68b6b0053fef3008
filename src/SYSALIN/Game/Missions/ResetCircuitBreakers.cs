/*
 * The objective is met while no breaker in circuitBreakers is on. Run subscribes OnBreakerUpdate
 * to each breaker's OnToggledChange, so every toggle reruns the completion check. End removes the
 * same handlers. AddBreaker can fill the list before Run and ignores duplicates, so no breaker is
 * subscribed twice.
 */
using System.Collections.Generic;
using Gameplay.Power;
using UnityEngine;

namespace SYSALIN.Game.Missions
{
    [System.Serializable]
    public sealed class ResetCircuitBreakers : MissionBehaviour
    {
        #region Parameters

        public List<PowerBreaker> circuitBreakers;

        #endregion

        #region Methods

        public override void Run()
        {
            // Precondition: circuitBreakers must be set, from the inspector or through AddBreaker.
            foreach (PowerBreaker breaker in circuitBreakers)
            {
                breaker.OnToggledChange += OnBreakerUpdate;
            }
        }

        public void AddBreaker(PowerBreaker breaker)
        {
            if (circuitBreakers == null)
            {
                circuitBreakers = new List<PowerBreaker>();
            }

            if (!circuitBreakers.Contains(breaker))
            {
                circuitBreakers.Add(breaker);
            }
        }

        /// <summary>
        /// The bool argument is ignored. The check reads every breaker again, not just the one that
        /// changed.
        /// </summary>
        public void OnBreakerUpdate(bool b)
        {
            CheckCompletionState();
        }

        #endregion

        #region MissionBehaviour

        public override void CheckCompletionState()
        {
            bool isCurrentStateFulfilled = IsAllBreakersReset();

            if (IsMet && !isCurrentStateFulfilled)
            {
                Reset();
            }

            if (isCurrentStateFulfilled)
            {
                Evaluate();
            }
        }

        public override IEnumerable<Transform> GetMarkerTargets()
        {
            foreach (PowerBreaker breaker in circuitBreakers)
            {
                yield return breaker.transform;
            }
        }

        /// <summary>
        /// Unsubscribes exactly what Run added, so breakers stop calling into this objective once
        /// it has ended.
        /// </summary>
        public override void End(MissionResult result)
        {
            foreach (PowerBreaker breaker in circuitBreakers)
            {
                breaker.OnToggledChange -= OnBreakerUpdate;
            }
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// A breaker counts as reset when IsOn is false. The first breaker found on returns false.
        /// For example, with three breakers and one on, the result is false. An empty list returns
        /// true.
        /// </summary>
        public bool IsAllBreakersReset()
        {
            foreach (PowerBreaker breaker in circuitBreakers)
            {
                if (breaker.IsOn)
                {
                    return false;
                }
            }

            return true;
        }

        #endregion
    }
}
