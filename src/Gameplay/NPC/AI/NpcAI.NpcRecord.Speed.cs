namespace Gameplay.NPC.AI
{
    public partial class NpcAI
    {
        public partial class NpcRecord
        {
            /// <summary>
            /// The speed this NPC prefers to fly at, as set for it; its stops brake from it.
            /// </summary>
            public float idealSpeed;
        }
    }
}
