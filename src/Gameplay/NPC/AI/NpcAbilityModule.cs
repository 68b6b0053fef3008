using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// A module of an NPC ship that casts one NPC ability: the ship's ModuleBridge lists it, the
    /// phase-driven behaviours cast it at their target, and it runs the ability's ticks on the
    /// NPC's owner.
    /// </summary>
    public class NpcAbilityModule : MonoBehaviour, IActivatable
    {
        [SerializeField]
        public int abilityId;

        [SerializeReference]
        public BaseNpcAbility Ability;

        public int AbilityId => abilityId;

        public bool IsAbilityActive => Ability != null && Ability.IsActive;

        public bool IsReady => Ability != null && Ability.CanActivateAbility();

        private NpcAI ai;

        private void Start()
        {
            ai = GetComponentInParent<NpcAI>();
            if (ai == null || Ability == null)
            {
                return;
            }
            Ability.Initialize(ai, ai.npcShip.ModuleBridge.Modules.IndexOf(this));
            Ability.OnEnable();
        }

        /// <summary>
        /// Makes the target the NPC's target and casts the ability at it.
        /// </summary>
        public void ActivateAbility(GameObject target)
        {
            if (Ability == null || Ability.AI == null)
            {
                return;
            }
            var targetObject = target != null ? target.GetComponentInParent<SYSALIN.Space.OrbitObject>() : null;
            if (targetObject != null)
            {
                Ability.AI.Target = targetObject;
            }
            Ability.TryActivateAbility();
        }

        /// <summary>
        /// This module has no timing of its own: it casts only when a behaviour casts it.
        /// </summary>
        public void ActivateRandomization(bool active)
        {
        }

        private void Update()
        {
            if (Ability == null || !Ability.AmOwner)
            {
                return;
            }
            Ability.PassiveTick();
            if (Ability.IsActive)
            {
                Ability.Tick();
            }
        }

        private void OnDisable()
        {
            Ability?.OnDisable();
        }
    }
}
