using System;
using System.Collections.Generic;
using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// The outcome of a unit summon (SpaceManager.SummonUnit): whether it worked, the summoned
    /// instance, and where and how the unit arrives.
    /// </summary>
    public class SummonSuccessNotifierExtended
    {
        /// <summary>
        /// How reinforcements are brought in: summoned by a void jump, or assembled on the spot.
        /// </summary>
        public enum ReinforceType
        {
            Summon,
            Assemble
        }

        /// <summary>
        /// Whether a unit was summoned.
        /// </summary>
        public bool Success;

        /// <summary>
        /// The summoned instance; null when the summon failed.
        /// </summary>
        public SummonInstance Instance;

        /// <summary>
        /// The rotation the summon faces.
        /// </summary>
        public Quaternion spawnRotation = Quaternion.identity;

        /// <summary>
        /// Where the summoned unit arrives.
        /// </summary>
        public Vector3 arrivalSpot;
    }

    /// <summary>
    /// One summoned unit with the dispatchers of its summon event: what runs when the event starts,
    /// what runs just before it ends, and callbacks for the commands the unit is given.
    /// </summary>
    public class SummonInstance
    {
        /// <summary>
        /// The summoned unit's controller (its orbit object).
        /// </summary>
        public OrbitObject instantiatedController;

        /// <summary>
        /// What made the instance (the summon's context info).
        /// </summary>
        public object Instancer;

        /// <summary>
        /// Behaviour data handed to the unit with the summon; null when there is none.
        /// </summary>
        public object BehaviourData;

        /// <summary>
        /// The summon event's state.
        /// </summary>
        public SummonEventState eventState = new SummonEventState();

        /// <summary>
        /// Run once, just before the summon event ends.
        /// </summary>
        public SummonDispatchList behEndGameEventDispatchersBefore = new SummonDispatchList();

        private readonly List<(Type type, Action<BaseCommand> callback)> commandCallbacks = new List<(Type, Action<BaseCommand>)>();

        /// <summary>
        /// Calls <paramref name="callback"/> each time the summoned unit is given a command of type T.
        /// </summary>
        public void AddCallback<T>(Action<T> callback) where T : BaseCommand
        {
            if (callback == null)
                return;

            commandCallbacks.Add((typeof(T), command => callback((T)command)));
        }

        /// <summary>
        /// Passes a command given to the summoned unit to the callbacks of its type.
        /// </summary>
        public void NotifyCommand(BaseCommand command)
        {
            if (command == null)
                return;

            foreach (var (type, callback) in commandCallbacks.ToArray())
            {
                if (type.IsInstanceOfType(command))
                    callback(command);
            }
        }

        /// <summary>
        /// Starts the summon event: its started dispatchers run.
        /// </summary>
        public void Start()
        {
            eventState.gameEvent.baseEvent.startedEvent.onDispatch.Dispatch();
        }

        /// <summary>
        /// Ends the summon event: the before-end dispatchers run once.
        /// </summary>
        public void End()
        {
            behEndGameEventDispatchersBefore.Dispatch();
        }
    }

    /// <summary>
    /// The state of a summon event: the game event it runs.
    /// </summary>
    public class SummonEventState
    {
        public SummonGameEvent gameEvent = new SummonGameEvent();
    }

    /// <summary>
    /// A summon's game event: its base event.
    /// </summary>
    public class SummonGameEvent
    {
        public SummonBaseEvent baseEvent = new SummonBaseEvent();
    }

    /// <summary>
    /// A summon's base event: the event raised when it starts.
    /// </summary>
    public class SummonBaseEvent
    {
        public SummonStartedEvent startedEvent = new SummonStartedEvent();
    }

    /// <summary>
    /// Raised when a summon starts: its dispatchers.
    /// </summary>
    public class SummonStartedEvent
    {
        public SummonDispatchList onDispatch = new SummonDispatchList();
    }

    /// <summary>
    /// Actions run together once when dispatched; an action appended after the dispatch runs at
    /// once, and the same action is never held twice.
    /// </summary>
    public class SummonDispatchList
    {
        private readonly List<Action> actions = new List<Action>();

        /// <summary>
        /// Whether the list has been dispatched.
        /// </summary>
        public bool Dispatched { get; private set; }

        /// <summary>
        /// Adds the action unless already held; runs it at once when already dispatched.
        /// </summary>
        public void AppendUnique(Action action)
        {
            if (action == null)
                return;

            if (Dispatched)
            {
                action();
                return;
            }

            if (!actions.Contains(action))
                actions.Add(action);
        }

        /// <summary>
        /// Drops the actions not yet run.
        /// </summary>
        public void Clear()
        {
            actions.Clear();
        }

        /// <summary>
        /// Runs the held actions once.
        /// </summary>
        public void Dispatch()
        {
            if (Dispatched)
                return;

            Dispatched = true;
            var toRun = actions.ToArray();
            actions.Clear();
            foreach (var action in toRun)
                action();
        }
    }
}
