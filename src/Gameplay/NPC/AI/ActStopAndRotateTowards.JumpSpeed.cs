namespace Gameplay.NPC.AI
{
    public partial class ActStopAndRotateTowards
    {
        /// <summary>
        /// How much faster than normal the rotation step of a jump runs; 1 for normal speed.
        /// </summary>
        public float stepModifierJumpSpeed = 1f;
    }
}
