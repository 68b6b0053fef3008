using System;

namespace Gameplay.NPC.AI
{
    public partial class NpcAI
    {
        /// <summary>
        /// The command carried out before the current one; null until a second command is taken.
        /// </summary>
        public BaseCommand PreviousCommand { get; private set; }

        /// <summary>
        /// Raised with each command a behaviour takes.
        /// </summary>
        public event Action<BaseCommand> OnCommandExecuted;

        /// <summary>
        /// What carries out phase transitions (CommandTransitionPhase): the AI itself, which routes
        /// the command to the behaviour that takes it.
        /// </summary>
        public NpcAI behTransitionPhase => this;
    }
}
