/*
 * Turns NpcAI behaviour-change notifications into UnityEvents set in the inspector, so effects can
 * react to idle, investigating, jumping and combat states. The AI is fetched from the same
 * GameObject. The handler is added in OnEnable and removed in OnDisable. Each change raises at
 * most one state event and then OnAnyStateChange.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;

namespace Gameplay.NPC.AI
{
    public class AIBaseStateFX : MonoBehaviour
    {
        public UnityEvent           OnAnyStateChange;
        public UnityEvent           OnIdleState;
        public UnityEvent           OnInvestigatingState;
        public UnityEvent           OnJumpingState;
        public UnityEvent           OnCombatEngagedState;

        [SerializeField]
        public NpcAI                ai;

        public void Reset()
        {
            ai = GetComponent<NpcAI>();
        }

        public virtual void Awake()
        {
            ai = GetComponent<NpcAI>();
        }

        public void OnEnable()
        {
            // Without an NpcAI on the object no handler is added, and OnDisable then has nothing
            // to remove.
            if (ai != null)
            {
                ai.OnAIBehaviourChanged += AIActiveBehaviorChanged;
            }
        }

        /// <summary>
        /// Reads ai.ActiveBehaviour, not the passed behaviour. The first three checks need the
        /// exact type, while BehAttack also matches its subclasses. Any other behaviour raises only
        /// OnAnyStateChange.
        /// </summary>
        public virtual void AIActiveBehaviorChanged(BaseBehaviour newBehaviour)
        {
            if (ai.ActiveBehaviour.GetType() == typeof(BehIdle))
            {
                OnIdleState.Invoke();
            }
            else if (ai.ActiveBehaviour.GetType() == typeof(BehInvestigate))
            {
                OnInvestigatingState.Invoke();
            }
            else if (ai.ActiveBehaviour.GetType() == typeof(BehJumpToSector))
            {
                OnJumpingState.Invoke();
            }
            else if (ai.ActiveBehaviour is BehAttack)
            {
                OnCombatEngagedState.Invoke();
            }
            
            OnAnyStateChange.Invoke();
        }

        public void OnDisable()
        {
            if (ai != null)
            {
                ai.OnAIBehaviourChanged -= AIActiveBehaviorChanged;
            }
        }
    }
}
