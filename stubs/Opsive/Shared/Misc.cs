// Stand-in for the Opsive shared inventory, state system, camera and networking interfaces (Opsive.Shared.Inventory, .StateSystem, .Camera, .Networking): plain data that keeps its values.
namespace Opsive.Shared.Inventory
{
    using UnityEngine;

    /// <summary>
    /// Identifies an item.
    /// </summary>
    public interface IItemIdentifier
    {
        uint ID { get; }
        ItemDefinitionBase GetItemDefinition();
    }

    /// <summary>
    /// The definition that items are made from.
    /// </summary>
    public class ItemDefinitionBase : ScriptableObject
    {
        [SerializeField] protected uint m_ID;
        public uint ID { get => m_ID; set => m_ID = value; }
        public virtual IItemIdentifier CreateItemIdentifier() { return null; }
    }
}

namespace Opsive.Shared.StateSystem
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// A named state of an object.
    /// </summary>
    public class State
    {
        public State(string name) { Name = name; }
        public string Name { get; }
        public bool Active { get; set; }
        public bool IsActive => Active;
        public bool Enabled { get; set; } = true;
    }

    /// <summary>
    /// A component whose behaviour follows named states.
    /// </summary>
    public class StateBehavior : MonoBehaviour
    {
        public virtual void Awake()
        {
        }

        /// <summary>
        /// Called when a state of its object is switched.
        /// </summary>
        public virtual void StateChange()
        {
        }
    }

    /// <summary>
    /// A plain object whose values follow named states.
    /// </summary>
    [Serializable]
    public class StateObject
    {
        public virtual void StateChange()
        {
        }
    }

    /// <summary>
    /// Keeps the named states of each object: which exist and which are active. Switching a state tells the
    /// object's state behaviours.
    /// </summary>
    public static class StateManager
    {
        private static readonly Dictionary<GameObject, Dictionary<string, State>> s_States = new Dictionary<GameObject, Dictionary<string, State>>();

        private static State Find(GameObject gameObject, string stateName, bool create)
        {
            if (gameObject == null || stateName == null)
            {
                return null;
            }
            if (!s_States.TryGetValue(gameObject, out var states))
            {
                if (!create)
                {
                    return null;
                }
                states = new Dictionary<string, State>();
                s_States.Add(gameObject, states);
            }
            if (!states.TryGetValue(stateName, out var state) && create)
            {
                state = new State(stateName);
                states.Add(stateName, state);
            }
            return state;
        }

        public static void SetState(GameObject gameObject, string stateName, bool active)
        {
            var state = Find(gameObject, stateName, true);
            if (state == null || state.Active == active)
            {
                return;
            }
            state.Active = active;
            foreach (var behavior in gameObject.GetComponents<StateBehavior>())
            {
                behavior.StateChange();
            }
        }

        public static State GetState(GameObject gameObject, string stateName)
        {
            return Find(gameObject, stateName, true);
        }

        public static bool IsStateActive(GameObject gameObject, string stateName)
        {
            var state = Find(gameObject, stateName, false);
            return state != null && state.Active;
        }

        /// <summary>
        /// Creates the state <paramref name="newStateName"/> on the object as a copy of <paramref name="stateName"/>.
        /// </summary>
        public static State DuplicateState(GameObject gameObject, string stateName, string newStateName)
        {
            var source = Find(gameObject, stateName, false);
            var copy = Find(gameObject, newStateName, true);
            if (copy != null && source != null)
            {
                copy.Enabled = source.Enabled;
            }
            return copy;
        }
    }
}

namespace Opsive.Shared.Camera
{
    /// <summary>
    /// An object that hands out the character's look source (the camera, or an AI or network look source).
    /// </summary>
    public interface ILookSourceProvider
    {
        Opsive.UltimateCharacterController.Character.ILookSource LookSource { get; }
    }
}

namespace Opsive.Shared.Networking
{
    /// <summary>
    /// Network identity of a character.
    /// </summary>
    public interface INetworkInfo
    {
        bool IsServer();
        bool IsLocalPlayer();
        bool HasAuthority();
    }
}
