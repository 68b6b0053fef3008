namespace Gameplay.NPC.AI
{
    /// <summary>
    /// State shared between the behaviours and actions of one NPC, kept once per type by its NpcAI.
    /// </summary>
    [System.Serializable]
    public abstract class BaseData
    {
    }
}
