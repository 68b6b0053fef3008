using System;
using SYSALIN.Space;

namespace Gameplay.NPC.AI
{
    public partial class NpcAI
    {
        private NpcAIUtilities _utilities;

        /// <summary>
        /// True while the AI may run a behaviour that is updated from outside its own tick: it is
        /// the owner and is enabled.
        /// </summary>
        public bool CanExternallyUpdate => AmOwner && isActiveAndEnabled;

        /// <summary>
        /// The progress values the AI last reported to the clients interacting with it (a jump's
        /// rotation or charge); empty before any.
        /// </summary>
        [NonSerialized]
        public float[] ClientInteractFeedback = new float[0];

        /// <summary>
        /// Raised with the values each time the AI reports progress to interacting clients.
        /// </summary>
        public event Action<float[]> ClientInteractFeedbackChanged;

        /// <summary>
        /// The task handed to the NPC from outside with a command (the same as Task); null while it
        /// has none.
        /// </summary>
        public ExternalNPCTaskRequest ExternalNPCTask => Task;

        /// <summary>
        /// The fleet the NPC flies with, as the source its friends' task requests name; null while
        /// it flies alone.
        /// </summary>
        [NonSerialized]
        public object FriendlyFleet;

        /// <summary>
        /// The sector the NPC is jumping to; null while no jump is ordered.
        /// </summary>
        [NonSerialized]
        public GameSessionSector DestinationSectorLayoutData;

        /// <summary>
        /// Set once the NPC has investigated what it was sent to look at; cleared when it starts
        /// lining up a jump.
        /// </summary>
        [NonSerialized]
        public bool investigated;

        /// <summary>
        /// The checks the behaviours share about this NPC's situation.
        /// </summary>
        public NpcAIUtilities Utilities => _utilities ??= new NpcAIUtilities(this);

        /// <summary>
        /// Keeps the values and raises ClientInteractFeedbackChanged with them.
        /// </summary>
        public void OnClientInteractFeedback(float[] values)
        {
            ClientInteractFeedback = values ?? new float[0];
            ClientInteractFeedbackChanged?.Invoke(ClientInteractFeedback);
        }
    }
}
