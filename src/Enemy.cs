using Unity.Mathematics;

/// <summary>
/// The logic of a hostile object: its NPC level range (min in x, max in y), changed as the quest
/// asks.
/// </summary>
public class Enemy
{
    public int2 NPCLevel;

    public void ChangeNPCLevel(int2 level)
    {
        NPCLevel = level;
    }
}
