namespace Gameplay.NPC.AI
{
    /// <summary>
    /// A task telling an NPC to flee: its jitter shifts the distances the NPC keeps from what it
    /// flees, so a group of fleeing NPCs spreads out.
    /// </summary>
    [System.Serializable]
    public class NPCTaskFlee : ExternalNPCTaskRequest
    {
        public float distanceToFleeJitter;

        public NPCTaskFlee()
        {
            type = TaskType.Flee;
        }
    }
}
