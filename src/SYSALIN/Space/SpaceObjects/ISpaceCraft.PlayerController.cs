namespace SYSALIN.Space.SpaceObjects
{
    public partial interface ISpaceCraft
    {
        /// <summary>
        /// The controller of the player flying the craft; null when no player flies it.
        /// </summary>
        SYSALIN.Client.Player.PlayerController PlayerController { get; }
    }
}
