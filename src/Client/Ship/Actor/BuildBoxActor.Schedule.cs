using System;
using System.Collections;
using SYSALIN.Client.Ship.Objects;
using UnityEngine;

namespace Client.Ship.Actor
{
    /// <summary>
    /// What the actor reads besides its object: its box's target, the delayed-event runner that
    /// spreads the first state updates, the registry of the construction effects, and the
    /// context info object made from the construct button.
    /// </summary>
    public partial class BuildBoxActor
    {
        private DelayedEventRunner _delayedEvents;

        public GameObject contextInfoGO;

        public object target => this.OwningObject?.Target;

        public DelayedEventRunner delayedEvents => _delayedEvents ??= new DelayedEventRunner(this);

        public VisualEffectRegistry simulation => VisualEffectRegistry.Shared;
    }

    /// <summary>
    /// Runs actions on its owner after a delay in seconds (a coroutine each).
    /// </summary>
    public class DelayedEventRunner
    {
        private readonly MonoBehaviour _owner;

        public DelayedEventRunner(MonoBehaviour owner)
        {
            _owner = owner;
        }

        public void AddEvent(Action action, float delay)
        {
            if (action == null)
            {
                return;
            }

            _owner.StartCoroutine(Run(action, delay));
        }

        private static IEnumerator Run(Action action, float delay)
        {
            yield return new WaitForSeconds(delay);
            action();
        }
    }
}
