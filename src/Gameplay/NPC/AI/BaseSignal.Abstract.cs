namespace Gameplay.NPC.AI
{
    /// <summary>
    /// A message about something that happened to an NPC (a hit, a sighting, its destruction); its
    /// NpcAI passes it to the behaviours through HandleSignal.
    /// </summary>
    [System.Serializable]
    public abstract partial class BaseSignal
    {
    }
}
