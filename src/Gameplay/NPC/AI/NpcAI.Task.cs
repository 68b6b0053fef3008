namespace Gameplay.NPC.AI
{
    public partial class NpcAI
    {
        /// <summary>
        /// The task the NPC was last handed with a command (the command data's Task); null while
        /// it has none.
        /// </summary>
        [System.NonSerialized]
        public ExternalNPCTaskRequest Task;
    }
}
