namespace Gameplay.NPC.AI
{
    public partial class ActLockOn
    {
        /// <summary>
        /// How well the shooter's muzzle faces the target (the dot of its forward and the way to
        /// the target), as the behaviour last reported it.
        /// </summary>
        public float pointFacingAgreement;
    }
}
