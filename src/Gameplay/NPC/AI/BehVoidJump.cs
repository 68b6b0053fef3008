namespace Gameplay.NPC.AI
{
    /// <summary>
    /// A unit's void jump behaviour; it jumps with the data object cached on it.
    /// </summary>
    public class BehVoidJump
    {
        public DataVoidJump CachedData;

        public void SetCachedDataObject(DataVoidJump data)
        {
            CachedData = data;
        }
    }
}
