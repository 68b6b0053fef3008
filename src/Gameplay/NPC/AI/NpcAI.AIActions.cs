using System;
using SYSALIN;

namespace Gameplay.NPC.AI
{
    public partial class NpcAI
    {
        /// <summary>
        /// Raised with each ability action the AI takes; ship status events follow the abilities
        /// they watch through it.
        /// </summary>
        public event Action<BaseToggleableAbility> AIActionReceived;

        /// <summary>
        /// Named events of the living unit this AI drives ("ability-interrupted").
        /// </summary>
        public MessageHub UnitLiving { get; } = new MessageHub();

        /// <summary>
        /// Tells the listeners that the AI acted with <paramref name="ability"/>.
        /// </summary>
        public void RaiseAIAction(BaseToggleableAbility ability)
        {
            AIActionReceived?.Invoke(ability);
        }

        /// <summary>
        /// Tells the listeners that the ability in progress was interrupted.
        /// </summary>
        public void InterruptAbility()
        {
            UnitLiving.Publish("ability-interrupted");
        }
    }
}
