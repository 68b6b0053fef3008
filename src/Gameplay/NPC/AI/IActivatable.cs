using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// A ship module that an NPC can cast as an ability: it tells whether it is ready or still
    /// running, and is activated at a target.
    /// </summary>
    public interface IActivatable
    {
        /// <summary>
        /// Which ability this module casts; a phase's ability list names abilities by it.
        /// </summary>
        int AbilityId { get; }

        bool IsAbilityActive { get; }

        /// <summary>
        /// True once the ability can be cast again (its cooldown is over).
        /// </summary>
        bool IsReady { get; }

        void ActivateAbility(GameObject target);

        /// <summary>
        /// Turns the module's own random timing on or off; off when the NPC casts its abilities in order.
        /// </summary>
        void ActivateRandomization(bool active);
    }
}
