namespace Gameplay.NPC.AI
{
    /// <summary>
    /// A task handed to an NPC from outside its own AI (with a command): what kind it is and who
    /// asked for it.
    /// </summary>
    [System.Serializable]
    public class ExternalNPCTaskRequest
    {
        public enum TaskType
        {
            None,
            Assault,
            Flee
        }

        public TaskType type;

        /// <summary>
        /// Who asked for the task (a fleet, a director); null when unknown.
        /// </summary>
        [System.NonSerialized]
        public object externalRequestSource;
    }
}
