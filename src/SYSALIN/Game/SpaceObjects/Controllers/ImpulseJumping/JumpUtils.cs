namespace SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping
{
    /// <summary>
    /// Builds the impulse commands the scenario actions give.
    /// </summary>
    public static class JumpUtils
    {
        /// <summary>
        /// The default command, arriving at least the given distance clear of friendly ships.
        /// </summary>
        public static ImpulseCommand CreateClearInteractiveCommand(float minDistanceFromFriendly)
        {
            var command = ImpulseCommand.Default;
            var positioning = command.positioningConfig;
            positioning.minDistanceFromFriendly = minDistanceFromFriendly;
            command.positioningConfig = positioning;
            return command;
        }
    }
}
