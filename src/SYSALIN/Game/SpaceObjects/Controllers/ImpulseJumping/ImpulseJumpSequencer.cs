namespace SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping
{
    /// <summary>
    /// The bus keys of the impulse jump sequence: the model and view buses raise these with the
    /// jump they are about.
    /// </summary>
    public static class ImpulseJumpSequencer
    {
        /// <summary>
        /// Raised with a <see cref="Gameplay.NPC.AI.VoidJumpInstanceData"/> whenever an NPC impulse
        /// jumper's jump changes state.
        /// </summary>
        public const string NpcImpulseJumperStateChanged = "ImpulseJumpSequencer.NpcImpulseJumperStateChanged";
    }
}
