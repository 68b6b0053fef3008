using Gameplay.Tags;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Gameplay.NPC.AI
{
    public abstract class NpcAbilityFX<T> : MonoBehaviour where T : BaseNpcAbility
    {
        [SerializeField]
        public NpcAI ai;
        [SerializeField]
        public bool SubscribesToAllAbilitiesOfType;
        [SerializeField]
        public int abilityIndex;

        public List<T> Abilities;
        /// <summary>
        /// The collected ability that Ability gives while each one is subscribed or unsubscribed.
        /// </summary>
        private T boundAbility;
        public abstract void SubscribeToAbility();
        public abstract void UnsubscribeToAbility();
        public T Ability
        {
            get
            {
                // A single-ability effect uses the ability on its own GameObject, otherwise the one
                // being bound, else one searched for on the AI's abilities.
                if (!SubscribesToAllAbilitiesOfType)
                {
                    return GetComponent<T>();
                }
                else
                {
                    if (boundAbility != null)
                    {
                        return boundAbility;
                    }
                    ai.Abilities.TryGetComponentInBothDirections(out T ability);
                    return ability;
                }
            }

        }
        /// <summary>
        /// Use individually or via parents by defining where it falls on the execution order of code.
        /// </summary>
        public void Initialize()
        {
            // When no AI is assigned, one is searched for in parents and children before abilities
            // are collected.
            if(!ai)
            {
                if(transform.TryGetComponentInBothDirections(out NpcAI ai))
                    this.ai = ai;
            }
            // Subscribing to all abilities collects every component of type T on the AI's
            // abilities object.
            if (SubscribesToAllAbilitiesOfType)
            {
                Abilities = new List<T>(ai.Abilities.GetComponents<T>());
            }
            else
            {
                if (Abilities == null)
                    Abilities = new List<T>();
                Abilities.Clear();
                Abilities.Add(ai.Abilities.GetComponent<T>());
            }
            // SubscribeToAbility binds through Ability, which gives each collected ability in turn.
            foreach (T ability in Abilities)
            {
                boundAbility = ability;
                SubscribeToAbility();
            }
            boundAbility = null;
        }
        public void Reset()
        {
            if(!ai)
            {
                transform.TryGetComponentInBothDirections(out ai);
            }
        }
        public void Awake()
        {
            Initialize();
        }
        public virtual void OnDestroy()
        {
            if (Abilities != null)
            {
                foreach (T ability in Abilities)
                {
                    boundAbility = ability;
                    UnsubscribeToAbility();
                }
                boundAbility = null;
            }
        }
    }
}
