using System;
using System.Collections.Generic;
using Opsive.UltimateCharacterController.Items;
using UnityEngine;

namespace SYSALIN.Game.Player
{
    public partial class LocalPlayer
    {
        public partial class AvatarHandle
        {
            /// <summary>
            /// The local player whose avatar this is; the local player instance when not set.
            /// </summary>
            public LocalPlayer Owner;

            private readonly Dictionary<Type, Component> cachedComponents = new Dictionary<Type, Component>();

            /// <summary>
            /// Raised when the avatar's character dies.
            /// </summary>
            public event Action CharacterDie;

            public void RaiseCharacterDie()
            {
                CharacterDie?.Invoke();
            }

            /// <summary>
            /// The avatar's component of that kind, looked up once and kept.
            /// </summary>
            public T GetCachedComponent<T>() where T : Component
            {
                if (cachedComponents.TryGetValue(typeof(T), out var cached) && cached != null)
                    return (T)cached;
                var owner = Owner != null ? Owner : Instance;
                var component = owner != null ? owner.GetComponentInChildren<T>() : null;
                if (component != null)
                    cachedComponents[typeof(T)] = component;
                return component;
            }
        }

        /// <summary>
        /// The items the character holds in its hands, by slot.
        /// </summary>
        public Item[] handheldItems = new Item[3];

        public readonly RollSystem rollSystem = new RollSystem();

        /// <summary>
        /// True while the player's own (in real life) input reaches the character.
        /// </summary>
        [NonSerialized] public bool HasIRLInput = true;

        /// <summary>
        /// Takes off the ability stat collections tagged with the tag of that name.
        /// </summary>
        public void RemoveAbilityStats(string tagName)
        {
            abilityStats.RemoveAll(collection => collection != null && collection.LocalTags().Exists(tag => tag != null && tag.name == tagName));
        }
    }
}
